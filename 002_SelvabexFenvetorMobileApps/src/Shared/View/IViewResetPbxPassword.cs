/*
 * Holds a Password string with message and close callbacks.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewResetPbxPassword
	{
		String Password{ get; set;}

		void ShowMessage(string message);

		void CloseView ();
	}
}
