/*
 * Carries phone number, PIN and note strings; DialNumber returns a string for a given number.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewOtherUpcomingEventDetail
	{

		String PhoneNumber{ get; set; }

		String ConferencePin{ get; set; }

		String Note{ get; set; }

		string DialNumber (string number);

		void ShowError(string error);
	}
}
