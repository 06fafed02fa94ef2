/*
 * Shows a modal alert from AlertDialog.Builder with the given message, an OK button, and a Cancel
 * button and title only when supplied.
 */
using Android.App;
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class SelvabexDialogBox
    {
        public static void Show(Activity context, string message, string title = null, Action OkClickHandler = null, Action CancelClickHandler = null)
        {
            AlertDialog.Builder alertMessage = new AlertDialog.Builder(context);
            // Back presses and outside taps cannot dismiss it, so the user has to press a button.
            alertMessage.SetCancelable(false);
            // OK is always present; with no handler it just closes the dialog.
            if (OkClickHandler == null)
                alertMessage.SetPositiveButton(Resource.String.text_Ok, delegate { });
            else
                alertMessage.SetPositiveButton(Resource.String.text_Ok, delegate { OkClickHandler(); });

            if (CancelClickHandler != null)
            {
                alertMessage.SetNegativeButton(Resource.String.text_cancel, delegate { CancelClickHandler(); });
            }

            // A null, empty or whitespace title is left out instead of showing a blank title.
            if (!string.IsNullOrWhiteSpace(title))
            {
                alertMessage.SetTitle(title);
            }
            alertMessage.SetMessage(message);
            alertMessage.Create().Show();
        }
    }
}
