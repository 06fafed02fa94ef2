/*
 * Lists the user's ConferenceContactGroup items with a reload callback; the detail and add methods
 * both receive a BlUserContactsGroups instance.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserContactsGroupsDashboard
	{
		List<ConferenceContactGroup> UserGroups{ get; set; }

		void ReloadGroups();

		void ShowUserConferenceGroupDetailView (BlUserContactsGroups blUserContactsGroups);

		void ShowUserConferenceGroupAddView (BlUserContactsGroups blUserContactsGroups);
	}
}
