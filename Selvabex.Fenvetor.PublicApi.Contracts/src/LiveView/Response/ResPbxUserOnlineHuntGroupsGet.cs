namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResPbxUserOnlineHuntGroupsGet.
    /// </summary>
    [Serializable]
    public class ResPbxUserOnlineHuntGroupsGet : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxUserOnlineHuntGroupsGet()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxUserOnlineHuntGroupsGet(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets HuntGroups.
        /// </summary>
        public List<PbxOnlineUserHuntGroupInfo> HuntGroups { get; set; }
    }
}
