/*
 * A single UpaloadContact flag with a CloseView callback.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewSyncContact
	{
		bool UpaloadContact{get; set;}

		void CloseView();
	}
}
