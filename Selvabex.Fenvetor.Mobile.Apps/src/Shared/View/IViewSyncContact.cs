/*
 * Contract for a contact-sync screen with one read/write upload flag and a close call.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewSyncContact
    {
        bool UpaloadContact { get; set; }
        void CloseView();
    }
}
