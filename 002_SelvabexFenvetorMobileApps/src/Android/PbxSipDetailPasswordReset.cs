namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    using System;
    using System.Linq;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Runtime;
    using global::Android.Views;
    using global::Android.Widget;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

    /// <summary>
    /// Represents Sip password reset view in Android
    /// </summary>
    [Activity(Label = "PbxSipDetailPasswordReset", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class PbxSipDetailPasswordReset : Activity, IViewResetPbxPassword
    {
        /// <summary>
        /// find view
        /// </summary>
        private TextView lblCurrentPassword;

        /// <summary>
        /// find view
        /// </summary>
        private Button resetPassword;

        /// <summary>
        /// user sip detail modal view
        /// </summary>
        private BlUserSipDetail blUserSipDetail;

        /// <summary>
        /// Set when close view is called
        /// </summary>
        private bool IsCloseView;

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                // The password is kept only in the label, so it cannot be read or set before
                // OnCreate has found the label.
                return lblCurrentPassword.Text;
            }

            set
            {
                lblCurrentPassword.Text = value;
            }
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void ShowMessage(string message)
        {
            // Every message closes through Close, but the screen finishes only when CloseView has
            // already set the flag; otherwise the dialog just goes away and the screen stays.
            SelvabexDialogBox.Show(this, message, null, Close);
        }

        /// <summary>
        ///  close view 
        /// </summary>
        public void CloseView()
        {
            // This only marks the screen to be finished on the next dismissed message, and does
            // not close it here.
            IsCloseView = true;
        }

        /// <summary>
        /// Cloases this view
        /// </summary>
        private void Close()
        {
            if (IsCloseView) 
            {   
                Finish();
            }
        }

        /// <summary>
        /// Called when [create].
        /// </summary>
        /// <param name="savedInstanceState">The saved instance state.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.PbxSipDetailPasswordReset);

            // Customized action bar with title, refresh, add buttons.
            CustomActionBar actionbar = new CustomActionBar(this, Resource.String.PbxSipDetailTitle, Resource.Drawable.Home, null, 0);
            lblCurrentPassword = FindViewById<TextView>(Resource.Id.lblCurrentPassword);
            resetPassword = FindViewById<Button>(Resource.Id.resetPassword);
            CustomisePropertyOfControl.SetBrandingSpecificButton(resetPassword);
            SetCustomFont();
            // As on the other detail screens, the shared slot is read once and cleared, so this
            // screen holds the only reference to the business object.
            blUserSipDetail = (BlUserSipDetail)SharedObjects.SipDetail;
            SharedObjects.SipDetail = null;
            this.blUserSipDetail.AddResetPbxPasswordView(this);

            // Clicked event when reset password button was clicked
            resetPassword.Click += (c, e) =>
            {
                // The reset starts only after the user confirms the warning; the empty second
                // action leaves cancel without any effect.
                SelvabexDialogBox.Show(this, GetString(Resource.String.PbxSipDetailResetPasswordWarning), null, () => { this.ResetPassword(); }, () => { });
            };
        }

        /// <summary>
        /// Resets the password.
        /// </summary>
        private void ResetPassword()
        {
            StatusDialog diaplog = new StatusDialog(
                 this,
                delegate { blUserSipDetail.AskToResetPbxPassword(); },
                delegate(bool networkError, int errorMessage)
                {
                    // A positive value is a string resource id for the failure; zero means
                    // success, and only then does the business object finish the reset.
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                    }
                    else
                    {
                        blUserSipDetail.AfterResetPbxPassword();
                    }
                },
                GetString(Resource.String.generalTryAgain));
            // The background work and its callback run only after Start; building the dialog alone
            // does nothing.
            diaplog.Start();
        }

        /// <summary>
        /// Call this framework method when application goes in background or out of focus
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            // This flag tells OnResume that the screen is coming back from the background rather
            // than being resumed on purpose.
            SharedObjects.isPause = true;
        }

        /// <summary>
        /// Call this framework method when application killed in background from manager
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }

        /// <summary>
        /// Call this method when view is intentionally resume
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // The progress bar is resumed only for a deliberate resume that was asked for; the
            // request flag is cleared first so it runs once.
            if (SharedObjects.isPause == false && SharedObjects.isResumeRequired == true)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }

            // The pause flag is reset on every resume so the next resume is judged afresh.
            SharedObjects.isPause = false;
        }

        /// <summary>
        /// Sets the custom font.
        /// </summary>
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblCurrentPassword);
            CustomisePropertyOfControl.SetCustomiseNormalFont(resetPassword);
        }
    }
}
