namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResConfSubscribe
    /// </summary>
    [Serializable]
    public class ResConfSubscribe : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfSubscribe()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfSubscribe(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets Participants.
        /// </summary>
        public List<ConferenceLiveParticipant> Participants { get; set; }
    }
}
