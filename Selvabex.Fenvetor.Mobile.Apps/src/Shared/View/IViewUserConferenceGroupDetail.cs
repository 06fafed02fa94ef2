/*
 * Contract for a contact group detail screen that shows one group and opens its editor with the
 * BlUserContactsGroups instance.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserConferenceGroupDetail
    {
        ConferenceContactGroup UserGroup { get; set; }

        void ShowEditGroup(BlUserContactsGroups blUserContactsGroups);
    }
}
