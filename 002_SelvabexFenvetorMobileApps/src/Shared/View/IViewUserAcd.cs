/*
 * A list of ACD items and the selected one, with ShowAcdDetailView passing a BlUserAcd onward.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserAcd
	{
		List<ACD> Acds{ get; set; }

		ACD SelectedAcd{ get; set; }

		void ShowData();

		void ShowError(string error);

		void ShowAcdDetailView(BlUserAcd blUserAcd);
	}
}
