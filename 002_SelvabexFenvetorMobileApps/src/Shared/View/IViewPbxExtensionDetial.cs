/*
 * Detail of one extension: its number, name, type, PbxExtensionStatus and online time, plus how
 * many inward numbers it has. The inward numbers themselves are reached through
 * ShowInwardAccessView with a BlPbxDirectory.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxExtensionDetial
	{
		String Extension { get; set; }

		/// <summary>
		/// Only a count is held here, not the numbers.
		/// </summary>
		int InwardNumbersCount{ get; set; }

		String Name { get; set; }

		PbxExtensionStatus Status{ get; set; }

		DateTime OnlineTime{ get; set; }

		/// <summary>
		/// Controls whether OnlineTime is shown at all.
		/// </summary>
		bool ShowOnlineTime{ get; set; }

		String Type { get; set; }

		void ShowInwardAccessView(BlPbxDirectory blPbxDirectory);
	}
}
