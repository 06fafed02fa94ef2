/*
 * Lets the user change their password on an Android screen, with the form logic in a business
 * object handed over through SharedObjects. OnCreate takes that object, clears the shared slot and
 * registers this activity as its view. The Done button runs the change inside a StatusDialog and
 * then calls AfterChangePassword. The business object reports back through ShowMessage and, when
 * the user must sign in again, InitLogout. After InitLogout, dismissing the next message logs out
 * and closes the screen.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Views.InputMethods;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "ChangeUserPassword",  ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize )]
    public class ChangeUserPassword : Activity, IViewUserPasswordChange
    {
        /// <summary>
        /// Taken from SharedObjects in OnCreate; every later call (change, after-change, logout)
        /// goes through this one instance.
        /// </summary>
        private BlChangeUserPassword blobjChangePassword;

        private EditText txtOldPassword;
        private EditText txtNewPassword;
        private EditText txtConfirmPassword;
        private Button btnDone;

        /// <summary>
        /// Set only by InitLogout; while true, dismissing a message dialog also logs out and
        /// finishes the activity.
        /// </summary>
        private bool IslogOut;
        private string ServerErrorMessage;
        private InputMethodManager inputMethod;

        /// <summary>
        /// These properties read and write the text fields directly, so they only work once
        /// OnCreate has looked the fields up.
        /// </summary>
        public string OldPassword
        {
            get { return txtOldPassword.Text; }
            set { txtOldPassword.Text = value; }
        }

        public string NewPassword
        {
            get { return txtNewPassword.Text; }
            set { txtNewPassword.Text = value; }
        }

        public string ConfirmPassword
        {
            get { return txtConfirmPassword.Text; }
            set { txtConfirmPassword.Text = value; }
        }

        public void ShowMessage(string message)
        {
            // A non-empty ServerErrorMessage takes precedence over the passed message; both
            // branches share the same dismiss handling.
            if (string.IsNullOrEmpty(ServerErrorMessage))
            {
                SelvabexDialogBox.Show(this, message, null, delegate
                {
                    if (IslogOut)
                    {
                        blobjChangePassword.Logout();
                        Finish();
                    }
                }, null);
            }
            else
            {
                SelvabexDialogBox.Show(this, ServerErrorMessage, null, delegate
                    {
                        if (IslogOut)
                        {
                            blobjChangePassword.Logout();
                            Finish();
                        }
                    }, null);
            }
        }

        public void InitLogout()
        {
            IslogOut = true;
            // Hides the soft keyboard using the window token of the focused view.
            inputMethod.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ChangeUserPasswordScreen);

            new CustomActionBar(this, Resource.String.ChangePassword, Resource.Drawable.KingTreeBackground, null, 0, null);

            txtOldPassword   = FindViewById<EditText>(Resource.Id.txtOldPassword);
            txtNewPassword   = FindViewById<EditText>(Resource.Id.txtNewPassword);
            txtConfirmPassword = FindViewById<EditText>(Resource.Id.txtConfirmPassword);

            btnDone = FindViewById<Button>(Resource.Id.btnDone);
            CustomisePropertyOfControl.SetGeneralPurposeButton(btnDone);

            // The shared slot is cleared right after it is read, so each business object is handed
            // over to only one activity instance.
            blobjChangePassword        = SharedObjects.ChangeUserPasswordBl;
            SharedObjects.ChangeUserPasswordBl = null;

            // Registered after the fields are found, so the business object can use the password
            // properties as soon as it has the view.
            blobjChangePassword.AddView(this);

            btnDone.Click += BtnDone_Click;
            
            inputMethod = (InputMethodManager)GetSystemService("input_method");
            // Forces the keyboard open for the old-password field; the toggle with ImplicitOnly
            // follows so the keyboard appears when the screen opens.
            inputMethod.ShowSoftInput(txtOldPassword, ShowFlags.Forced);
            inputMethod.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);


            SetCustomFont();
        }

        private void BtnDone_Click(object sender, EventArgs e)
        {
            // ChangePassword runs under a progress dialog, and the callback receives a string
            // resource id in errorMessage.
            new StatusDialog(this, () => blobjChangePassword.ChangePassword(), (networkError, errorMessage) =>
            {
                // Any positive id is a failure message to show; zero means success, and only then
                // is AfterChangePassword called.
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {
                    blobjChangePassword.AfterChangePassword();
                }
            }, GetString(Resource.String.Progress_Change_Password)).Start();
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtOldPassword);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtNewPassword);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtConfirmPassword);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnDone);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The progress bar is resumed only when no pause is recorded and a resume was
            // requested; the request flag is cleared so this happens once.
            if (SharedObjects.isPause == false && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Records that an activity is paused; OnResume and OnDestroy clear it again.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }
    }
}
