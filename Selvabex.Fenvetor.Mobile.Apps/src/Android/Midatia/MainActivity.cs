/*
 * Runs the Android login screen that lets a user sign in, join as a participant without
 * credentials, reveal the password or open web pages from the reset link and logo. A login tap
 * first checks runtime permissions on newer Android versions; once they are held, or after the
 * permission prompt returns, LoginUser copies the typed credentials into fields and runs
 * loginBL.Login inside a StatusDialog. BlLogin is given this activity as its view, and its results
 * come back through ShowMessage, ShowSyncContactView, Close and ShowMessageAndClose. The
 * isSycViewDisplaying flag and SharedObjects carry state between these callbacks and the lifecycle
 * methods.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Android.Views;
using Android.Graphics;
using Android.Text.Method;
using Android.Text;
using Android.Content.Res;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;
using Android.Support.V4.Content;
using Android.Content.PM;
using Android.Support.V4.App;
using Android;
using Android.Runtime;
using Android.Net.Wifi;
using Android.Net;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled here, so rotating the device
    /// does not recreate the activity or lose the typed text.
    /// </summary>
    [Activity(Label = "LoginPage", ConfigurationChanges = (global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize), Theme = "@android:style/Theme.NoTitleBar")]
    public class MainActivity : Activity, IViewLogin, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        /// <summary>
        /// LoginUser fills userid and password from the text boxes just before login. The
        /// properties therefore return what was typed at the last attempt, not the live contents of
        /// the boxes.
        /// </summary>
        string userid;
        string password;
        BlLogin loginBL;

        public string UserId
        {
            set { userid = value; }
            get { return userid; }
        }
        public string Passward
        {
            set { password = value; }
            get { return password; }
        }
        /// <summary>
        /// This is set when the sync-contact screen is opened. It makes Close skip navigation and
        /// lets OnResume go to the dashboard when the user returns.
        /// </summary>
        bool isSycViewDisplaying;
        EditText UserIdText;
        EditText PasswordText;
        Button LoginBtn;
        TextView forgotPwd;
        CheckBox chkShowPassword;
        Button btnForParticipants;
        ImageView imgLogoImage;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            loginBL = new BlLogin(this);
            SetContentView(Resource.Layout.LoginPage);
            RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Nosensor;
            UserIdText = FindViewById<EditText>(Resource.Id.txt1);
            PasswordText = FindViewById<EditText>(Resource.Id.txt2);
            LoginBtn = FindViewById<Button>(Resource.Id.Button1);
            forgotPwd = FindViewById<TextView>(Resource.Id.txtForgotPwd);
            chkShowPassword = FindViewById<CheckBox>(Resource.Id.chkShowPassword);
            btnForParticipants = FindViewById<Button>(Resource.Id.btn_forparticipants);
            imgLogoImage = FindViewById<ImageView>(Resource.Id.imgLogoImage);
            SetCustomFont();
            PasswordText.ClearFocus();
            UserIdText.ClearFocus();
            UserIdText.SetCursorVisible(true);
            // The password starts masked. The checkbox handler below swaps
            // HideReturnsTransformationMethod in to show plain text and swaps the masking back
            // when the box is unchecked.
            PasswordText.TransformationMethod = PasswordTransformationMethod.Instance;
            chkShowPassword.CheckedChange += (c, e) =>
            {
                if (chkShowPassword.Checked)
                    PasswordText.TransformationMethod = HideReturnsTransformationMethod.Instance;
                else
                    PasswordText.TransformationMethod = PasswordTransformationMethod.Instance;
            };

            forgotPwd.Click += (c, e) =>
            {
                var uri = global::Android.Net.Uri.Parse("https://conferencing.operator.example/ResetPassword");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            LoginBtn.Click += (c, e) =>
            {
                //Check Marshmallow permission
                if (AndroidPermission.IsMarshmallowOrAbove())
                {
                    // If any one of these five permissions is missing, the login is not started
                    // here. The explicit permission-result callback further down calls LoginUser
                    // instead.
                    if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadContacts) != Permission.Granted
                        || ContextCompat.CheckSelfPermission(this, Manifest.Permission.CallPhone) != Permission.Granted
                        || ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadCalendar) != Permission.Granted
                        || ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) != Permission.Granted
                        || ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != Permission.Granted)
                    {
                        AndroidPermission.CheckAllPermission(this);
                    }
                    else
                    {
                        LoginUser();
                    }
                }
                else
                {
                    LoginUser();
                }
            };
            imgLogoImage.Click += ImgLogoImage_Click;
            btnForParticipants.Click += (c, e) =>
            {
                loginBL.LoginAsAnonymous();
            };
        }
        void LoginUser()
        {
            userid = UserIdText.Text;
            password = PasswordText.Text;
            var sd = new StatusDialog(this,
                            () => { loginBL.Login(); },
                            (networkError, errorMessage) =>
                            {
                                // errorMessage is a string resource id. Any positive id is shown
                                // as an error, while zero, for example, means success and hands
                                // control to loginBL.AfterLogin.
                                if (errorMessage > 0)
                                    Alert.ShowError(this, GetString(errorMessage));
                                else
                                    loginBL.AfterLogin();
                            }, GetString(Resource.String.progressing));
            sd.Start();
        }

        /// <summary>
        /// This calls LoginUser without checking grantResults, so the login attempt continues
        /// whatever the user chose in the prompt.
        /// </summary>
        void ActivityCompat.IOnRequestPermissionsResultCallback.OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            LoginUser();
        }
        void ImgLogoImage_Click(object sender, EventArgs e)
        {
            var uri = global::Android.Net.Uri.Parse("http://www.operator.example");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }
        public void ShowMessage(string message)
        {
            // Only an exact empty string falls back to the generic server_error text. Any other
            // message is shown as given.
            if (message != string.Empty)
                Alert.ShowError(this, message);
            else
                Alert.ShowError(this, GetString(Resource.String.server_error));
        }
        public void ShowSyncContactView(BlSyncContact blSyncContact)
        {
            isSycViewDisplaying = true;
            SharedObjects.sycContact = blSyncContact;
            var intent = new Intent(this, typeof(SyncContact));
            StartActivity(intent);
        }
        /// <summary>
        /// The user is stored in SharedObjects.Users first. While the sync view is showing,
        /// navigation is left to OnResume, and Finish keeps the login screen out of the back stack.
        /// </summary>
        public void Close(EnUser user)
        {
            SharedObjects.Users = user;
            if (!isSycViewDisplaying)
            {
                var intent = new Intent(this, typeof(MainDashboard));
                StartActivity(intent);
                Finish();
            }
        }
        public void ShowMessageAndClose(string message, EnUser user)
        {
            // Close runs from the dialog's callback rather than straight away, so the user is kept
            // until the dialog invokes it.
            SelvabexDialogBox.Show(this, message, null, () => { Close(user); }, null);
        }
        protected override void OnResume()
        {
            base.OnResume();
            // isPause is read before this method clears it. After this activity's own OnPause it
            // is still true, so the process bar is resumed only if something else has reset the
            // flag.
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
            // On returning from the sync-contact screen opened by ShowSyncContactView, the app
            // moves on to the dashboard and closes the login screen.
            if (isSycViewDisplaying)
            {
                var intent = new Intent(this, typeof(MainDashboard));
                StartActivity(intent);
                Finish();
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
            SharedObjects.isPause = true;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing isPause here stops a destroyed login screen from leaving the shared flag
            // set for later OnResume checks.
            SharedObjects.isPause = false;
        }
        void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(UserIdText);
            CustomisePropertyOfControl.SetCustomiseNormalFont(PasswordText);
            // The two buttons get the bold font, and the text fields, link and checkbox get the
            // normal one.
            CustomisePropertyOfControl.SetCustomiseBoldFont(LoginBtn);
            CustomisePropertyOfControl.SetCustomiseNormalFont(forgotPwd);
            CustomisePropertyOfControl.SetCustomiseNormalFont(chkShowPassword);
            CustomisePropertyOfControl.SetCustomiseBoldFont(btnForParticipants);
        }
    }
}
