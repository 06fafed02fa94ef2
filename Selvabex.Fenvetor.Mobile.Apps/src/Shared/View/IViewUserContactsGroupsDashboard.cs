/*
 * Contract for a contact groups dashboard. It holds the user's groups, reloads them, and opens a
 * group's detail screen or add screen, each given a BlUserContactsGroups.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserContactsGroupsDashboard
    {
        List<ConferenceContactGroup> UserGroups { get; set; }

        void ReloadGroups();
        void ShowUserConferenceGroupDetailView(BlUserContactsGroups blUserContactsGroups);
        void ShowUserConferenceGroupAddView(BlUserContactsGroups blUserContactsGroups);
    }
}
