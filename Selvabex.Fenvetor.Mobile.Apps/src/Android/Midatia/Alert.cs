/*
 * Shows modal alert dialogs with one OK button, picking the icon and title resource for errors,
 * information or warnings. The message is either a string resource id or ready text. The overloads
 * that have a body forward to one of two private show helpers, which differ only in that message
 * type. The context must be able to host a dialog window, such as an Activity.
 */
using System;
using Android.Content;
using Android.App;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class Alert
    {
        public static void ShowError(Context context, int stringId)
        {
            show(context, stringId, Resource.Drawable.error, Resource.String.error);
        }

        public static void ShowError(Context context, String message)
        {
            show(context, message, Resource.Drawable.error, Resource.String.error);
        }

        public static void ShowError(Context context, int stringId, int captionId, bool logout = false, Type callingClass = null)
        {
        }

        public static void ShowInfo(Context context, int stringId)
        {
            show(context, stringId, Resource.Drawable.information, Resource.String.information);
        }

        public static void ShowInfo(Context context, String message)
        {
            show(context, message, Resource.Drawable.information, Resource.String.information);
        }

        /// <summary>
        /// Keeps the information icon but takes the title from captionId instead of the standard
        /// information title.
        /// </summary>
        public static void ShowInfo(Context context, int stringId, int captionId)
        {
            show(context, stringId, Resource.Drawable.information, captionId);
        }

        public static void ShowWarning(Context context, int stringId)
        {
            show(context, stringId, Resource.Drawable.error, Resource.String.warning);
        }

        /// <summary>
        /// Builds and shows the dialog at once. SetCancelable(false) stops the back key and outside
        /// taps from closing it, so OK is the only way out. Show returns without waiting for the
        /// user.
        /// </summary>
        static void show(Context context, int stringId, int iconId, int titleId)
        {
            AlertDialog.Builder dialog = new global::Android.App.AlertDialog.Builder(context);
            dialog.SetCancelable(false);
            dialog.SetPositiveButton(Resource.String.ok, OkClicked);
            dialog.SetTitle(titleId);
            dialog.SetIcon(iconId);
            dialog.SetMessage(stringId);
            dialog.Create().Show();
        }

        static void show(Context context, String message, int iconId, int titleId)
        {
            AlertDialog.Builder dialog = new global::Android.App.AlertDialog.Builder(context);
            dialog.SetCancelable(false);
            dialog.SetPositiveButton(Resource.String.ok, OkClicked);
            dialog.SetTitle(titleId);
            dialog.SetIcon(iconId);
            dialog.SetMessage(message);
            dialog.Create().Show();
        }

        /// <summary>
        /// The positive button closes the dialog by itself, and this handler adds nothing further.
        /// </summary>
        static void OkClicked(object sender, DialogClickEventArgs e)
        {
        }
    }
}
