/*
 * Contract for a password change screen with old, new and confirm fields, message display, and a
 * call that starts logout.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserPasswordChange
    {
        string OldPassword { get; set; }
        string NewPassword { get; set; }
        string ConfirmPassword { get; set; }
        void ShowMessage(string message);
        void InitLogout();
    }
}
