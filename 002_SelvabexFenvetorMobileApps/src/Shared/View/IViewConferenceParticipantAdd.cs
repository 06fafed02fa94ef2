namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System.Collections.Generic;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents Conference participant add view
    /// </summary>
    public interface IViewConferenceParticipantAdd
    {
        /// <summary>
        /// Gets or sets all groups.
        /// </summary>
        /// <value>The groups.</value>
        List<ConferenceContactGroup> AllGroups { get; set; }

        /// <summary>
        /// Gets or sets the selected groups.
        /// </summary>
        /// <value>The selected groups.</value>
        List<ConferenceContactGroup> SelectedGroups { get; set; }

        /// <summary>
        /// Gets or sets all contacts.
        /// </summary>
        /// <value>The contacts.</value>
        List<ConferenceParticipant> AllContacts { get; set; }

        /// <summary>
        /// Gets or sets all numbers.
        /// </summary>
        /// <value>All numbers.</value>
        Dictionary<string, ConferenceParticipant> NumberStatus { get; set; }

        /// <summary>
        /// Reloads the contacts.
        /// </summary>
        void ReloadContacts();

        /// <summary>
        /// Reloads the groups.
        /// </summary>
        void ReloadGroups();

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ShowMessage(string message);
    }
}
