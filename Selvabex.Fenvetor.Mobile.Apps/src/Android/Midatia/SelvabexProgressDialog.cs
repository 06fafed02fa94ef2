/*
 * Progress dialog shown by StatusDialog during its background task; pressing back cancels that
 * task with Cancel(true) and finishes the parent activity, and the base back handling is not
 * called.
 */
using Android.App;
using Android.Content;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class SelvabexProgressDialog : ProgressDialog
    {
        Activity parentActivity;
        StatusDialog statusDialog;
        public SelvabexProgressDialog(StatusDialog statusDialog, Activity parentActivity, Context context) : base(context)
        {
            this.parentActivity = parentActivity;
            this.statusDialog = statusDialog; 
        }


        public override void OnBackPressed()
        {
            this.statusDialog.Cancel(true);
            this.parentActivity.Finish();
        }

    }
}
