/*
 * Screen that shows the current PBX password and lets the user reset it after confirming. OnCreate
 * takes the shared BlUserSipDetail, clears the shared slot and registers itself, so the business
 * object reads and writes the password through the label-backed Password property. A confirmed
 * reset runs AskToResetPbxPassword inside a StatusDialog; AfterResetPbxPassword runs only when no
 * error resource is returned. The lifecycle hooks share the isPause and isResumeRequired flags
 * with other screens, and OnDestroy returns the business object to SharedObjects when the activity
 * is being recreated rather than finished.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "PbxSipDetailPasswordReset")]
    public class PbxSipDetailPasswordReset : Activity, IViewResetPbxPassword
    {

        TextView lblCurrentPassword;
        Button resetPassword;
        BlUserSipDetail blUserSipDetail;
        /// <summary>
        /// Reads and writes the label directly, so it may be used only after OnCreate has looked
        /// the label up.
        /// </summary>
        public string Password
        {
            get { return lblCurrentPassword.Text; }
            set
            {
                lblCurrentPassword.Text = value;
            }
        }

        public void ShowMessage(string message)
        {
           
        }

        public void CloseView()
        {
            this.Finish();
        }
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.simplePbxInfoResetPassword);
            var ab = new CustomActionBar(this, Resource.String.reset, Resource.Drawable.midatia_back_button, null);

            // The label is bound before AddResetPbxPasswordView, because registration can touch
            // Password.
            lblCurrentPassword = FindViewById<TextView>(Resource.Id.lblCurrentPassword);
            resetPassword = FindViewById<Button>(Resource.Id.resetPassword);

            blUserSipDetail = (BlUserSipDetail)SharedObjects.SipDetail;
            // The shared reference is cleared once taken, so this screen holds the only handle
            // until it is handed back at destroy for a recreation.
            SharedObjects.SipDetail = null;
            blUserSipDetail.AddResetPbxPasswordView(this);
            
            resetPassword.Click += delegate
            {
                // The confirm button runs ResetPassword; the cancel callback does nothing, leaving
                // the password unchanged.
                SelvabexDialogBox.Show(this, GetString(Resource.String.msgResetPassword), null, ResetPassword, delegate
                {
                    return;
                });
            };
        }
        
        void ResetPassword()
        {
            // The first lambda performs the request and the second receives its outcome; a
            // positive errorMessage is a string resource id, and in that case
            // AfterResetPbxPassword is skipped.
            var statusDialog = new StatusDialog(this, () =>
                    {
                        blUserSipDetail.AskToResetPbxPassword();
                    }, (networkError, errorMessage) =>
                    {
                        if (errorMessage > 0)
                        {
                            Alert.ShowError(this, GetString(errorMessage));
                            return;
                        }
                        blUserSipDetail.AfterResetPbxPassword();
                    }, GetString(Resource.String.loadingResetPassword));
            statusDialog.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();

            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // IsFinishing is false when the activity is destroyed only to be recreated, for
            // example on rotation; putting the object back lets the new instance's OnCreate find
            // it.
            if (!IsFinishing)
            {
                SharedObjects.SipDetail = blUserSipDetail;
            }
            SharedObjects.isPause = false;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // OnPause sets isPause, so resuming from this screen's own pause skips this branch. A
            // fresh instance starts with isPause false, because OnDestroy cleared it, and then
            // resumes any pending progress bar when isResumeRequired is set.
            if (!(SharedObjects.isPause) && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                if (null != StatusDialog.ResumeProcessBar) { StatusDialog.ResumeProcessBar(); }
            }
            SharedObjects.isPause = false;
        }
    }
}
