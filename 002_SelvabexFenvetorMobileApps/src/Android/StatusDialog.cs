/*
 * Runs a delegate on a background thread while a modal progress dialog is shown, then reports
 * success or a mapped error message resource to a return callback on the UI thread. Start locks
 * the orientation, shows the dialog and executes the task. RunInBackground turns exceptions into
 * WebExceptionStatus codes, with 0 meaning success. OnPostExecute either closes at once or, while
 * SharedObjects.isPause is set, parks CloseProgressBar in the static ResumeProcessBar so it can be
 * called later. SelvabexProgressDialog cancels the task and finishes the activity on back.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using System.Net;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.Content.PM;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared.DataLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    class StatusDialog : AsyncTask<Object, int, long>
    {
        TaskFunction taskFunction;
        ReturnFunction returnFunction;
        Context context;
        SelvabexProgressDialog progressDialog;
        Int64 Result;
        public static ResumeCallBack ResumeProcessBar = null;
        private ScreenOrientation activityOrientation;

        public StatusDialog(Context context, TaskFunction taskFunction, ReturnFunction returnFunction, String message)
        {
            this.context = context;
            // The context must be an Activity, or the as-cast yields null and this line throws.
            // The saved orientation is restored when the task completes.
            this.activityOrientation = (context as Activity).RequestedOrientation;
            
            this.taskFunction = taskFunction;
            this.returnFunction = returnFunction;
            this.progressDialog = new SelvabexProgressDialog(this, (Activity)context, context);
            this.progressDialog.SetCanceledOnTouchOutside(false);
            this.progressDialog.SetMessage(message);
        }

        public void Start()
        {
            // The parameter array only satisfies Execute, because RunInBackground never reads it.
            int[] param = new Int32[1];
            (this.context as Activity).RequestedOrientation = ScreenOrientation.Nosensor;
            this.progressDialog.Show();
            this.Execute(param);
        }

        protected override long RunInBackground(params Object[] @params)
        {
            try
            {
                taskFunction();
            }
            catch (WebException e)
            {
                // The WebException status becomes the result; for example, NameResolutionFailure
                // later maps to the communication failure message.
                return (int)e.Status;
            }
            catch (Exception)
            {
                // Any other exception becomes UnknownError, which maps to the general failure
                // message.
                return (int)WebExceptionStatus.UnknownError;
            }
            return (int)0;
        }

        protected override void OnPostExecute(long result)
        {
            base.OnPostExecute(result);
            // The result is stored on the instance because CloseProgressBar may run later through
            // ResumeProcessBar.
            this.Result = result;
            if (!SharedObjects.isPause)
            {
                this.CloseProgressBar();
            }
            else
            {
                // The pause flag is cleared and a resume is requested, so invoking
                // ResumeProcessBar will pass the isPause check in CloseProgressBar.
                SharedObjects.isPause = false;
                SharedObjects.isResumeRequired = true;
                ResumeProcessBar = new ResumeCallBack(this.CloseProgressBar);
            }
        }

        private void CloseProgressBar()
        {
            // If the activity is paused again when this runs, nothing happens and the dialog stays
            // open.
            if (!SharedObjects.isPause)
            {
                int errorId = 0;
                if (this.Result == 0)
                {
                    // On success the callback runs before the dialog is dismissed, and any
                    // exception from Dismiss is swallowed.
                    returnFunction(false, 0);

                    try
                    {
                        progressDialog.Dismiss();
                    }
                    catch { }

                    (this.context as Activity).RequestedOrientation = this.activityOrientation;
                }
                else
                {
                    // ProxyNameResolutionFailure, ProtocolError and NameResolutionFailure give the
                    // communication message, and every other code, such as Timeout, gives the
                    // general message.
                    switch ((WebExceptionStatus)(Int32)(this.Result))
                    {
                        case WebExceptionStatus.ProxyNameResolutionFailure:
                        case WebExceptionStatus.ProtocolError:
                        case WebExceptionStatus.NameResolutionFailure:
                            errorId = Resource.String.CommunicationFailureMessage;
                            break;
                        default:
                            errorId = Resource.String.GeneralFailureMessage;
                            break;
                    }
                    progressDialog.Dismiss();
                    (this.context as Activity).RequestedOrientation = this.activityOrientation;
                    // On failure the callback gets true plus the message resource, after the
                    // dialog is closed and the orientation restored.
                    returnFunction(true, errorId);
                }
            }
        }
    }

    /// <summary>
    /// A progress dialog whose back button aborts the running StatusDialog task and closes its
    /// parent activity.
    /// </summary>
    class SelvabexProgressDialog : ProgressDialog
    {
        private Activity parentActivity;
        private StatusDialog statusDialog;
        public SelvabexProgressDialog(StatusDialog statusDialog, 
            Activity parentActivity, 
            Context context)
            : base(context)
        {
            this.parentActivity = parentActivity;
            this.statusDialog = statusDialog;
        }

        public override void OnBackPressed()
        {
            // After Cancel, AsyncTask skips OnPostExecute, so returnFunction is never called and
            // the orientation is not restored by StatusDialog.
            this.statusDialog.Cancel(true);
            this.parentActivity.Finish();
        }
    }
}
