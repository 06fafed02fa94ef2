namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// represents interface for auto dialout view
    /// </summary>
    public interface IViewAutoDialout
    {
        /// <summary>
        /// Gets or sets a value indicating whether [automatic dialout].
        /// </summary>
        /// <value><c>true</c> if [automatic dialout]; otherwise, <c>false</c>.</value>
        bool AutoDialout { get; set; }

        /// <summary>
        /// Gets or sets the automatic dialout type.
        /// </summary>
        /// <value>The automatic dialout type.</value>
        ConferenceAutoDialoutType AutoDialoutType { get; set; }

        /// <summary>
        /// Gets or sets the automatic dialout time.
        /// </summary>
        /// <value>The automatic dialout time.</value>
        int AutoDialoutTime { get; set; }

        /// <summary>
        /// Gets or sets the automatic dialout participant count.
        /// </summary>
        /// <value>The automatic dialout participant count.</value>
        int AutoDialoutParticipantCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mail alert].
        /// </summary>
        /// <value><c>true</c> if [mail alert]; otherwise, <c>false</c>.</value>
        bool MailAlert { get; set; }

        /// <summary>
        /// Gets or sets the mail alert minute.
        /// </summary>
        /// <value>The mail alert minute.</value>
        int MailAlertMinute { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [SMS alert].
        /// </summary>
        /// <value><c>true</c> if [SMS alert]; otherwise, <c>false</c>.</value>
        bool SmsAlert { get; set; }

        /// <summary>
        /// Gets or sets the SMS alert minute.
        /// </summary>
        /// <value>The SMS alert minute.</value>
        int SmsAlertMinute { get; set; }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ShowMessage(string message);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();
    }
}
