using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///     This request type does not need an explicit class in the SDK
    ///     SDK Team does not need to write any code for this
    /// </summary>
    [Serializable]
    public class ReqPbxHuntGroupDialerGetRunning
    {
        public string AccountId { get; set; }
        public string PbxHuntGroupDialerId { get; set; }

        public override string ToString()
        {
            // Both ids print even when null, as empty text.
            return "AccountId: " + AccountId + ", PbxHuntGroupDialerId: " + PbxHuntGroupDialerId;
        }
    }
}
