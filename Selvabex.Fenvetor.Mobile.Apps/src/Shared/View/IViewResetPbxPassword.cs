/*
 * Contract for a PBX password reset screen with a password field, message display and a close
 * call.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewResetPbxPassword
    {
        string Password { get; set; }
        void ShowMessage(string message);
        void CloseView();
    }
}
