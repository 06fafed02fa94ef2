/*
 * Old, new and confirmation password strings, with message and InitLogout callbacks.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserPasswordChange
	{
		string OldPassword{ get; set; }

		string NewPassword{ get; set; }

		string ConfirmPassword{ get; set; }

		void ShowMessage (string message);

		void InitLogout();
	}
}
