/*
 * Two string lists, Numbers and NumberDescription, plus search and local-number text feed a join
 * screen; CallToConference returns a string, unlike the void callbacks.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewJoinConference
	{
		List<String> Numbers{ get; set; }

		List<String> NumberDescription{ get; set; }

		string SearchText{ get; set; }

		string LocalNumber{ get; set; }

		String CallToConference (string number);

		void ShowError(string error);

		void ShowMessage(string message);

		void Close();
		void ReloadView ();
	}
}
