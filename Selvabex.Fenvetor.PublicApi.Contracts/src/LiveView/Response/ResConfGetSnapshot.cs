namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Get All Active Conferences
    /// </summary>
    [Serializable]
    public class ResConfGetSnapshot : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfGetSnapshot()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfGetSnapshot(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// List of Active Conferences
        /// </summary>
        public List<ConferenceLiveDetail> Conferences { get; set; }

        /// <summary>
        /// Gets or Sets TotalConferences.
        /// </summary>
        public int TotalConferences { get; set; }

        /// <summary>
        /// Gets or Sets TotalParticipants.
        /// </summary>
        public int TotalParticipants { get; set; }

        /// <summary>
        /// Gets or Sets ActualRecords.
        /// </summary>
        public int ActualRecords { get; set; }
    }
}
