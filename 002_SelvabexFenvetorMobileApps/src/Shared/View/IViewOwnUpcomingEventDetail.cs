/*
 * Exposes numbers as key/value string pairs with reload, dial and error callbacks; DialNumber
 * returns a string.
 */
using System.Collections.Generic;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewOwnUpcomingEventDetail
	{

		List<KeyValuePair<string, string>> NumberListDetail { get; set; }

		void ReloadView();

		string DialNumber(string number);

		void ShowError(string error);
	}
}
