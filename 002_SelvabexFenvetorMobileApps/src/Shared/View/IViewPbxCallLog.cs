/*
 * A start and end date plus search text accompany a list of EnPbxCallCdr entries, with a
 * MoreDataAvailable flag, a SelectedLog for the chosen entry, and error and reload callbacks.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxCallLog
	{
		DateTime StartDate { get; set; }

		DateTime EndDate { get; set; }

		string SearchText{ get; set; }

		Boolean MoreDataAvailable{ get; set; }

		List<EnPbxCallCdr> CallLog{ get; set; }

		void ShowError (string error);
		EnPbxCallCdr SelectedLog{ get; set; }

		void ReloadView ();
	}
}
