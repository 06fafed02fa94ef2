namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;

    /// <summary>
    /// Response to ConfGetParticipantDetails.
    /// </summary>
    [Serializable]
    public class ResConfGetParticipantDetails : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfGetParticipantDetails()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfGetParticipantDetails(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// The participant detail
        /// </summary>
        public ConferenceParticipant ParticipantDetail { get; set; }
    }
}
