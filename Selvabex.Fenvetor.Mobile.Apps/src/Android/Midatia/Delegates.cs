/*
 * Delegate types for a done-menu click and for a callback given a list position.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    delegate void DoneMenuButtonClick();
    public delegate void PbxPreferenceAddRemoveView(int position);
}
