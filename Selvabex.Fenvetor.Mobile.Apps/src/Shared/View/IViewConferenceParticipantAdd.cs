using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// View accessor for ADD conference participant
    /// </summary>
    public interface IViewConferenceParticipantAdd
    {
        /// <summary>
        /// All available groups
        /// </summary>
        List<ConferenceContactGroup> AllGroups { get; set; }
        /// <summary>
        /// Selected Groups to add contact detail of
        /// </summary>
        List<ConferenceContactGroup> SelectedGroups { get; set; }
        /// <summary>
        /// All available contacts
        /// </summary>
        List<ConferenceParticipant> AllContacts { get; set; }
        /// <summary>
        /// Dictionary of numer and status
        /// </summary>
        Dictionary<string, ConferenceParticipant> NumberStatus { get; set; }
        /// <summary>
        /// Method to reload contacts
        /// </summary>
        void ReloadContacts();
        /// <summary>
        /// Method to reload Groups
        /// </summary>
        void ReloadGroups();
        /// <summary>
        /// Method to show message on UI.
        /// </summary>
        /// <param name="message"></param>
        void ShowMessage(string message);
    }
}
