namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResPbxDialerGetRunning
    /// </summary>
    [Serializable]
    public class ResPbxDialerGetRunning : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxDialerGetRunning()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxDialerGetRunning(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets PbxDialers.
        /// </summary>
        public List<PbxDialerRunningInfo> PbxDialers { get; set; }
    }
}
