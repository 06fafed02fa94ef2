namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;

    /// <summary>
    /// Get conference settings
    /// </summary>
    [Serializable]
    public class ResConfSettingsGet : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfSettingsGet()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfSettingsGet(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets Duration.
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Gets or Sets RoomSize.
        /// </summary>
        public int RoomSize { get; set; }

        /// <summary>
        /// Gets or Sets EnterTone.
        /// </summary>
        public bool EnterTone { get; set; }

        /// <summary>
        /// Gets or Sets ExitTone.
        /// </summary>
        public bool ExitTone { get; set; }

        /// <summary>
        /// Gets or Sets Dialout.
        /// </summary>
        public bool Dialout { get; set; }

        /// <summary>
        /// Gets or Sets CloseOnModeratorExit.
        /// </summary>
        public bool CloseOnModeratorExit { get; set; }

        /// <summary>
        /// Gets or Sets RollCall.
        /// </summary>
        public bool RollCall { get; set; }

        /// <summary>
        /// Gets or Sets RollCallNameOnEntry.
        /// </summary>
        public bool RollCallNameOnEntry { get; set; }

        /// <summary>
        /// Gets or Sets RollCallNameOnExit.
        /// </summary>
        public bool RollCallNameOnExit { get; set; }

        /// <summary>
        /// Gets or Sets LectureMode.
        /// </summary>
        public bool LectureMode { get; set; }

        /// <summary>
        /// Gets or Sets PlayParticipantCount.
        /// </summary>
        public bool PlayParticipantCount { get; set; }

        /// <summary>
        /// Gets or Sets AllowDialledInConfUserOnly.
        /// </summary>
        public bool AllowDialledInConfUserOnly { get; set; }
    }
}
