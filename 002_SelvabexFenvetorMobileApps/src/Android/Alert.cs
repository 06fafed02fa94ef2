/*
 * Shows modal alert dialogs with a single OK button, in error, info and warning variants. Each
 * public overload picks an icon and a title resource and forwards to one of two private show
 * helpers. The two helpers differ only in whether the message is a string resource id or literal
 * text.
 */
using System;
using Android.Content;
using Android.App;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    class Alert
    {
        public static void ShowError(Context context, int stringId)
        {
            show(context, stringId, Resource.Drawable.alert_error_icon, Resource.String.ErrorDialogTitle);
        }

        public static void ShowError(Context context, string message)
        {
            show(context, message, Resource.Drawable.alert_error_icon, Resource.String.ErrorDialogTitle);
        }

        public static void ShowError(Context context, int stringId, int captionId, bool logout = false, Type callingClass = null)
        {
        }

        public static void ShowInfo(Context context, int stringId)
        {
            show(context, stringId, Resource.Drawable.Info, Resource.String.InfoDialogTitle);
        }

        public static void ShowInfo(Context context, string message)
        {
            show(context, message, Resource.Drawable.Info, Resource.String.InfoDialogTitle);
        }

        /// <summary>
        /// The caller supplies the title resource, while the info icon stays fixed.
        /// </summary>
        public static void ShowInfo(Context context, int stringId, int captionId)
        {
            show(context, stringId, Resource.Drawable.Info, captionId);
        }

        /// <summary>
        /// Warnings reuse the error icon and get only their own title.
        /// </summary>
        public static void ShowWarning(Context context, int stringId)
        {
            show(context, stringId, Resource.Drawable.alert_error_icon, Resource.String.WarningDialogTitle);
        }

        /// <summary>
        /// Because the message is an int, the resource-id overload of SetMessage resolves it
        /// against the context's resources.
        /// </summary>
        private static void show(Context context, int stringId, int iconId, int titleId)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context);
            // With cancelable off, back presses and outside taps do not close the dialog, so OK is
            // the only way to dismiss it.
            alert.SetCancelable(false);
            // OkClicked does nothing, and the builder's button closes the dialog by itself after
            // the click.
            alert.SetPositiveButton(Resource.String.OKDialogButton, OkClicked);
            alert.SetTitle(titleId);
            alert.SetIcon(iconId);
            alert.SetMessage(stringId);
            alert.Create().Show();
        }

        private static void show(Context context, string message, int iconId, int titleId)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context);
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.OKDialogButton, OkClicked);
            alert.SetTitle(titleId);
            alert.SetIcon(iconId);
            alert.SetMessage(message);
            alert.Create().Show();
        }

        private static void OkClicked(object sender, DialogClickEventArgs e)
        {
        }
    }
}
