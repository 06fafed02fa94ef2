namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResPbxHuntGroupSubscribe
    /// </summary>
    [Serializable]
    public class ResPbxHuntGroupSubscribe : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxHuntGroupSubscribe()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxHuntGroupSubscribe(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }


        /// <summary>
        /// Gets or Sets HuntGroup.
        /// </summary>
        public HuntGroupSnapShot HuntGroup { get; set; }

        /// <summary>
        /// Gets or Sets WaitingCalls.
        /// </summary>
        public List<PbxHuntGroupWaitingCallInfo> WaitingCalls { get; set; }

        /// <summary>
        /// Gets or Sets Agents.
        /// </summary>
        public List<PbxHuntGroupAgentInfo> Agents { get; set; }
    }
}
