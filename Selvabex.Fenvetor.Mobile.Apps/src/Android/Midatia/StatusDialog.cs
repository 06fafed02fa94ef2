/*
 * Runs a caller-supplied action on a background thread while a modal progress dialog is shown,
 * then reports the outcome to a callback on the UI thread. Start locks orientation to Nosensor,
 * shows the dialog and executes the AsyncTask; RunInBackground turns the action's outcome into a
 * WebExceptionStatus code. OnPostExecute stores that code and either closes at once or, when
 * SharedObjects.isPause is set, defers closing through the static ResumeProcessBar.
 * CloseProgressBar dismisses the dialog, restores the saved orientation and calls returnFunction
 * with an error flag and, on failure, a string resource id.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System.Net;
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public delegate void TaskFunction();
    /// <summary>
    /// networkError is true on any failure, not only network ones; errorMessage then holds a string
    /// resource id, and stays 0 on success.
    /// </summary>
    public delegate void ReturnFunction(bool networkError, int errorMessage = 0);
    public delegate void ResumeCallBack();

    class StatusDialog : AsyncTask<object, int, long>
    {
        private TaskFunction taskFunction;
        private ReturnFunction returnFunction;
        private Context context;
        private SelvabexProgressDialog progressDialog;
        /// <summary>
        /// WebExceptionStatus.Success means success, any other value a failure code from
        /// RunInBackground.
        /// </summary>
        private long Result;
        /// <summary>
        /// Holds the deferred CloseProgressBar of a task that finished while paused; being static,
        /// a later deferred task overwrites an earlier one.
        /// </summary>
        public static ResumeCallBack ResumeProcessBar;

        /// <summary>
        /// Orientation the activity requested before Start, put back when the dialog closes.
        /// </summary>
        global::Android.Content.PM.ScreenOrientation activityOrientation;

        /// <summary>
        /// context must be an Activity: it is cast for the orientation and for the progress dialog,
        /// and the cast throws otherwise.
        /// </summary>
        public StatusDialog(global::Android.Content.Context context, TaskFunction taskFunction, ReturnFunction returnFunction, string message)
        {
            this.context = context;
            this.activityOrientation = ((Activity)context).RequestedOrientation;
            this.taskFunction = taskFunction;
            this.returnFunction = returnFunction;
            this.progressDialog = new SelvabexProgressDialog(this, (Activity)context, context);
            progressDialog.SetCanceledOnTouchOutside(false);
            progressDialog.SetMessage(message);
        }
        public void Start()
        {
            // Placeholder argument; RunInBackground never reads its parameters.
            var @params = new int[1];
            ((Activity)this.context).RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Nosensor;
            progressDialog.Show();
            // An AsyncTask runs only once, so each run needs a new StatusDialog.
            this.Execute(@params);
        }
        /// <summary>
        /// Maps exceptions to codes: a WebException gives its WebExceptionStatus as a number,
        /// anything else gives WebExceptionStatus.UnknownError, success gives
        /// WebExceptionStatus.Success.
        /// </summary>
        protected override long RunInBackground(params object[] @params)
        {
            try
            {
                this.taskFunction();
            }
            catch (WebException ex)
            {
                // Example: a DNS failure yields NameResolutionFailure, which CloseProgressBar maps
                // to the network error message.
                return (long)ex.Status;
            }
            catch (System.Exception)
            {
                // UnknownError is not one of the three network statuses below, so it always shows
                // the application error message.
                return (long)WebExceptionStatus.UnknownError;
            }
            return (long)WebExceptionStatus.Success;
        }


        protected override void OnPostExecute(long result)
        {
            base.OnPostExecute(result);
            // Stored in the field so a deferred CloseProgressBar can still read the outcome.
            this.Result = result;
            if (!SharedObjects.isPause)
            {
                CloseProgressBar();
            }
            else
            {
                SharedObjects.isPause = false;
                SharedObjects.isResumeRequired = true;
                ResumeProcessBar = new ResumeCallBack(CloseProgressBar);
            }
        }

        void CloseProgressBar()
        {
            // Checked again because a deferred call may arrive while still paused; then nothing
            // happens and the callback is not invoked.
            if (!SharedObjects.isPause)
            {

                if (Result == (long)WebExceptionStatus.Success)
                {
                    // On success the callback runs before Dismiss, and a failing Dismiss is
                    // swallowed so orientation is still restored; the failure branch dismisses
                    // first, unguarded, then calls back.
                    returnFunction(false);
                    try
                    {
                        progressDialog.Dismiss();
                    }
                    catch { }
                    ((Activity)context).RequestedOrientation = activityOrientation;
                }
                else
                {
                    int errorString = 0;
                    // Only these three statuses give the network message; everything else,
                    // including UnknownError from non-web exceptions and statuses such as Timeout
                    // or ConnectFailure, gives the application error message.
                    switch ((WebExceptionStatus)Result)
                    {
                        case WebExceptionStatus.NameResolutionFailure:
                        case WebExceptionStatus.ProtocolError:
                        case WebExceptionStatus.ProxyNameResolutionFailure:
                            {
                                errorString = Resource.String.networkErrorMessage;
                                break;
                            }
                        default:
                            {
                                errorString = Resource.String.applicationErrorMessage;
                                break;
                            }
                    }
                    progressDialog.Dismiss();
                    ((Activity)context).RequestedOrientation = activityOrientation;
                    returnFunction(true, errorString);
                }
            }
        }

    }
}
