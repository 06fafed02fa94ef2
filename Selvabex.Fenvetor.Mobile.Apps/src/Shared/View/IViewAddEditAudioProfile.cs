/*
 * Screen for entering an audio profile's name, phone and PIN that can report an error or close
 * itself.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewAddEditAudioProfile
    {
        string Name { get; set; }
        string Phone { get; set; }
        string Pin { get; set; }
        void ShowError(string error);
        void CloseView();

    }
}
