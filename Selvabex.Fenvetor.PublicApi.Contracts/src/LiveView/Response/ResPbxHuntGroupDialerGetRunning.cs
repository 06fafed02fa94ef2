namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResPbxHuntGroupDialerGetRunning
    /// </summary>
    [Serializable]
    public class ResPbxHuntGroupDialerGetRunning : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxHuntGroupDialerGetRunning()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxHuntGroupDialerGetRunning(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets PbxHuntGroupDialers.
        /// </summary>
        public List<PbxHuntGroupDialerRunningInfo> PbxHuntGroupDialers { get; set; }
    }
}
