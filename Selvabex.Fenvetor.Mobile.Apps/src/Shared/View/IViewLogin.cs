/*
 * Login screen: supplies user id and password and is closed with the resulting EnUser, optionally
 * after a message, or hands over to contact sync through a BlSyncContact.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewLogin
    {
        string UserId { get; set; }
        string Passward { get; set; }
        void ShowMessage(string message);
        void Close(EnUser user);
        void ShowSyncContactView(BlSyncContact blSyncContact );
        void ShowMessageAndClose(string message, EnUser user);
    }
}
