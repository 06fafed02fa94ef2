/*
 * Shows one ConferenceContactGroup and opens editing by passing a BlUserContactsGroups to
 * ShowEditGroup.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserConferenceGroupDetail
	{

		ConferenceContactGroup UserGroup { get; set; }

		void ShowEditGroup (BlUserContactsGroups blUserContactsGroups);
	}
}
