namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResConfPollNotifications
    /// </summary>
    [Serializable]
    public class ResConfPollNotifications : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResConfPollNotifications() { }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResConfPollNotifications(ResponseCode code, string errorMessage = null) : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets Notifications.
        /// </summary>
        public List<NotifBaseV11> Notifications { get; set; }
    }
}
