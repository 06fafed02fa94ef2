/*
 * Shows a non-cancellable, light-themed message dialog from an activity. An OK button is always
 * added. A Cancel button is added only when a cancel handler is given, and each handler runs when
 * its button is clicked.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class SelvabexDialogBox
    {

        public static void Show(Activity context, 
            string message, 
            string title = null, 
            Action OkClickHandler = null, 
            Action CancelClickHandler = null)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context, AlertDialog.ThemeDeviceDefaultLight);
            // Back and outside taps cannot close the dialog, so the buttons are the only way out.
            alert.SetCancelable(false);

            if (OkClickHandler != null)
            {
                alert.SetPositiveButton(Resource.String.OKDialogButton, (c, e) =>
               {
                   OkClickHandler();
               });
            }
            else
            {
                // Even without a handler, OK is still added so the non-cancellable dialog can
                // always be dismissed.
                alert.SetPositiveButton(Resource.String.OKDialogButton, (c, e) =>
                {
                });
            }

            if (CancelClickHandler != null)
            {
                alert.SetNegativeButton(Resource.String.CancelDialogButton, (c, e) =>
                {
                    CancelClickHandler();
                });
            }

            // A null or blank title leaves the dialog without a title bar text.
            if (!string.IsNullOrWhiteSpace(title))
            {
                alert.SetTitle(title);
            }

            alert.SetMessage(message);

            alert.Create().Show();
        }
    }
}
