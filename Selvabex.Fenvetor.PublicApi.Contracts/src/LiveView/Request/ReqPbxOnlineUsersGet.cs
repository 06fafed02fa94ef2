using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///     This request type does not need an explicit class in the SDK
    ///     SDK Team does not need to write any code for this
    /// </summary>
    [Serializable]
    public class ReqPbxOnlineUsersGet
    {
        public string AccountId { get; set; }

        public override string ToString()
        {
            // A null AccountId prints as empty text after the label.
            return "AccountId: " + AccountId;
        }
    }
}
