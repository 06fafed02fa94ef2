/*
 * Dial-out screen: all contacts and groups with the user's selections among them, plus
 * participants already added to the conference with a selection among those; each of the two
 * reload methods refreshes one side.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewDialout
    {
        /// <summary>
        /// Add contact to conference
        /// </summary>
        List<ConferenceParticipant> AllContacts { get; set; }
        List<ConferenceParticipant> SelectedContact { get; set;}
        List<ConferenceContactGroup> Groups { get; set; }
        List<ConferenceContactGroup> SelectedGroups { get; set; }
        List<ConferenceParticipant> ConfereneAddedParticipant { get; set; }
         List<ConferenceParticipant> SelectedConferenceAddedParticipant { get; set; }
        void ReloadContactGroup();
        void ReloadConferenceAddedParticipant();
        /// <summary>
        /// Method to show message on UI.
        /// </summary>
        /// <param name="message"></param>
        void ShowMessage(string message);
        void CloseView();
    }
}
