using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///     This request type does not need an explicit class in the SDK
    ///     SDK Team does not need to write any code for this
    /// </summary>
    [Serializable]
    public class ReqPbxHuntGroupDialerPause
    {
        public string Email { get; set; }
        public string PasswordMD5 { get; set; }
        public string PbxHuntGroupDialerId { get; set; }
        public bool Pause { get; set; }

        public override string ToString()
        {
            // PasswordMD5 is left out of the text. Pause prints as True or False.
            return "Email: " + Email + ", PbxHuntGroupDialerId: " + PbxHuntGroupDialerId + ", Pause: " + Pause;
        }
    }
}
