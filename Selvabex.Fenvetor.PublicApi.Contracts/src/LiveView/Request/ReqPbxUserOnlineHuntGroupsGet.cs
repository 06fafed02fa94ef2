/*
 * Request for the hunt groups in which a user is online, keyed by UserId.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    [Serializable]
    public class ReqPbxUserOnlineHuntGroupsGet 
    {
        public string UserId { get; set; }

        /// <summary>
        /// A null UserId prints as "UserId: ", because string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return "UserId: " + UserId;
        }
    }
}
