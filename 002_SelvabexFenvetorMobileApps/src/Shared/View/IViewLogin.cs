/*
 * Credentials come in through UserId and Passward; results go back through callbacks that close
 * with an EnUser, show a message first, or open the sync-contact or change-password screen with
 * the matching business object.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewLogin
	{
		string UserId{ get; set; }

		string Passward{ get; set; }

		void ShowMessage(string message);

		void Close(EnUser user);

		void ShowSyncContactView(BlSyncContact blSyncContact);

		void ShowMessageAndClose(string message, EnUser user);

		void ShowMessageAndOpenChangePasswordView(string message, BlChangeUserPassword blChangeUserPassword);
	}
}
