namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResPbxHuntGroupGetState
    /// </summary>
    [Serializable]
    public class ResPbxHuntGroupGetState : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxHuntGroupGetState()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxHuntGroupGetState(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets HuntGroupIds.
        /// </summary>
        public List<string> HuntGroupIds { get; set; }
    }
}
