/*
 * Exposes a list of PbxExtension entries with SearchText, Searching and MoreDataAvailable flags,
 * and two int counters, TotalExtensionOnServer and AvailableExtension. ShowExtensionDetailView
 * passes a BlPbxDirectory onward, with SelectedExtension held alongside.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxDirectory
	{
		List<PbxExtension> Directory { get; set; }

		Boolean MoreDataAvailable{ get; set; }

		Boolean Searching{ get; set; }

		String SearchText{ get; set; }

		int TotalExtensionOnServer{ get; set; }

		int AvailableExtension{ get; set; }

		PbxExtension SelectedExtension{ get; set; }

		void ShowError (string error);

		void ShowMessage(string message);

		void ReloadData ();

		void ShowExtensionDetailView(BlPbxDirectory blPbxDirectory);	
	}
}
