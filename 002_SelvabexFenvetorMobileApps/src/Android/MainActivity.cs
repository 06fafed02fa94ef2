/*
 * Runs the login screen: it wires the form controls, checks runtime permissions, and hands the
 * credentials to a BlLogin built with this activity as its IViewLogin view. BlLogin reports back
 * through the view methods, which pass business objects to the next screen through static
 * SharedObjects slots and then start that screen. The order of screens follows a small piece of
 * state: once the contact-sync screen has been opened, Close no longer navigates. Instead OnResume
 * opens the dashboard and finishes this activity when the user comes back. OnPause and OnDestroy
 * keep the shared isPause flag that OnResume reads.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using System;
using Android.Widget;
using Android.Content.PM;
using Android.Support.V4.App;
using Java.Net;
using Android.Support.V4.Content;
using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;
using Selvabex.Fenvetor.Mobile.Apps.Android.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Android.TypeFace;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Android;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Because orientation and screen-size changes are listed as handled, a rotation does not
    /// recreate the activity. The typed credentials and the BlLogin instance therefore survive it.
    /// </summary>
    [Activity(Label = "LoginPage", Theme = "@android:style/Theme.NoTitleBar",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class MainActivity : Activity, IViewLogin, ActivityCompat.IOnRequestPermissionsResultCallback
	{
		EditText UserIdText;
		EditText PasswordText;
        Button LoginBtn;
		TextView forgotPwd;
		CheckBox chkShowPassword;
        Button btnForParticipants;
        ImageView imgLogoImage;
        TextView copyRightText;

        /// <summary>
        /// Exposed through IViewLogin. The backing field is copied from the text box only when
        /// LoginUser runs, not while the user types, so reading it before a login attempt gives the
        /// earlier value.
        /// </summary>
        public string UserId { 
            get
            {
                return userid;
            }
            set
            {
                userid = value;
            }			
		}
		public string Passward
        {
          get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        /// <summary>
        /// Created once in OnCreate with this activity as its view. All login, anonymous login and
        /// post-login steps go through this instance.
        /// </summary>
        BlLogin loginBL;
        string userid;
        string password;
        /// <summary>
        /// Set when the contact-sync screen is opened. While it is true, Close stores the user but
        /// leaves navigation to OnResume, so the dashboard is not started twice.
        /// </summary>
        bool isSycViewDisplaying = false;

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

            // BlLogin is built before the layout is inflated. Its constructor must therefore not
            // touch the view's controls.
            loginBL = new BlLogin(this);

            SetContentView(Resource.Layout.LoginPage);
			// Nosensor ignores the device's physical rotation.
			RequestedOrientation = ScreenOrientation.Nosensor;

			UserIdText = FindViewById<EditText> (Resource.Id.txtUsername);
			PasswordText = FindViewById<EditText> (Resource.Id.txtPassword1);
			LoginBtn = FindViewById<Button> (Resource.Id.btnLogin1);
			forgotPwd = FindViewById<TextView> (Resource.Id.txtforgotpassword);
			chkShowPassword = FindViewById<CheckBox> (Resource.Id.chkshowpassword);
            btnForParticipants = FindViewById<Button>(Resource.Id.btnForParticipants);
            imgLogoImage = FindViewById<ImageView>(Resource.Id.image_logo);
            copyRightText = FindViewById<TextView>(Resource.Id.txtWebcast);
            copyRightText.Text = GetString(Resource.String.copyright_text).Replace("YYYY",DateTime.Now.Year.ToString());

            SetCustomFont();

            PasswordText.ClearFocus();
            UserIdText.ClearFocus();
            UserIdText.SetCursorVisible(true);
            // The password starts masked. The checkbox handler below switches between this masking
            // and plain text.
            PasswordText.TransformationMethod = global::Android.Text.Method.PasswordTransformationMethod.Instance;

            chkShowPassword.CheckedChange += (c, e) =>
            {

                if (chkShowPassword.Checked)
                {
                    // HideReturnsTransformationMethod shows the password characters as typed.
                    PasswordText.TransformationMethod = global::Android.Text.Method.HideReturnsTransformationMethod.Instance;
                }
                else
                {
                    PasswordText.TransformationMethod = global::Android.Text.Method.PasswordTransformationMethod.Instance;
                }
            };
            // Picks the password-reset page from the client_name string resource. The three
            // comparisons are independent and the names differ, so at most one of them replaces
            // the default Uri.
            forgotPwd.Click += (c, e) =>
            {
                global::Android.Net.Uri intentUri = global::Android.Net.Uri.Parse(string.Empty);
                if (GetString(Resource.String.client_name) == "taltanex")
                {
                    intentUri = global::Android.Net.Uri.Parse("https://conference.operator-a.example/ResetPassword");
                }
                if (GetString(Resource.String.client_name) == "Selvabex")
                {
                    intentUri = global::Android.Net.Uri.Parse("https://user.operator-b.example/ResetPassword");
                }
                if (GetString(Resource.String.client_name) == "Midatia")
                {
                    intentUri = global::Android.Net.Uri.Parse("https://conferencing.operator-c.example/ResetPassword");
                }
                Intent intent = new Intent (Intent.ActionView, intentUri);
                this.StartActivity (intent);
            };

			// From Android 6 onward, a missing grant for any of the five permissions sends the
			// user to the permission request instead of logging in. The login then runs from
			// OnRequestPermissionsResult. On older versions, permissions are granted at install,
			// so login runs at once.
			LoginBtn.Click += (c , e) => {
                if (AndroidPermission.IsMarshmallowOrAbove())
                {
                    if ((ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadContacts) != (int)Permission.Granted) ||
                        (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.CallPhone) != (int)Permission.Granted) ||
                        (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadCalendar) != (int)Permission.Granted) ||
                        (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.WriteExternalStorage) != (int)Permission.Granted) ||
                        (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadExternalStorage) != (int)Permission.Granted))
                        AndroidPermission.CheckAllPermission(this);
                    else
                        LoginUser();
                }
                else
                    LoginUser();
            };

            // Anonymous login skips both the permission check and the credential fields.
            btnForParticipants.Click += (c,e) =>{
                loginBL.LoginAsAnonymous();
            };

            imgLogoImage.Click += ImgLogoImage_Click;
        }

        /// <summary>
        /// Copies the fields first so that the UserId and Passward properties hold the current
        /// input when loginBL.Login reads the view. The first lambda is the work StatusDialog runs.
        /// The second receives the outcome as a string resource id: a positive id is shown as an
        /// error, and 0 leads to AfterLogin.
        /// </summary>
        void LoginUser()
        {
            userid = UserIdText.Text;
            password = PasswordText.Text;

            StatusDialog process = new StatusDialog(this, () =>
              {
                  loginBL.Login();
              }, (networkError, errorMessage) =>
              {
                  if (errorMessage > 0)
                  {
                      Alert.ShowError(this, GetString(errorMessage));
                  }
                  else
                  {
                      loginBL.AfterLogin();
                  }
              }, GetString(Resource.String.loginapp));

            process.Start();
        }

        /// <summary>
        /// Only for the client_name that matches, a tap on the logo opens a web page. For every
        /// other client the tap does nothing.
        /// </summary>
        void ImgLogoImage_Click(object sender, EventArgs e)
        {
            if (GetString(Resource.String.client_name) == "Midatia")
            {
                global::Android.Net.Uri intentUri = global::Android.Net.Uri.Parse("http://www.operator-c.example");
                Intent intent = new Intent(Intent.ActionView, intentUri);
                this.StartActivity(intent);
            }
        }

        /// <summary>
        /// An empty message falls back to the generic loginfailed resource text.
        /// </summary>
        public void ShowMessage(string message)
        {
            if (message != string.Empty)
                Alert.ShowError(this, message);
            else
                Alert.ShowError(this, GetString(Resource.String.loginfailed));
        }

        /// <summary>
        /// Hands the sync business object to the SyncContact activity through SharedObjects. This
        /// activity is not finished, so it resumes when that screen closes.
        /// </summary>
        public void ShowSyncContactView(BlSyncContact blSyncContact)
        {
            isSycViewDisplaying = true;
            SharedObjects.sycContact = blSyncContact;
            Intent newIntent = new Intent(this, typeof(SyncContact));
            StartActivity(newIntent);
        }
        /// <summary>
        /// The user is always stored for later screens. Navigation happens here only when no sync
        /// screen is showing, otherwise OnResume does it.
        /// </summary>
        public void Close(EnUser user)
        {
            SharedObjects.Users = user;
            if (!isSycViewDisplaying)
            {
                Intent newIntent = new Intent(this, typeof(MainDashboard));
                StartActivity(newIntent);
                Finish();
            }
        }
        /// <summary>
        /// Close runs from the dialog's callback, so the screen stays until the dialog is acted on.
        /// </summary>
        public void ShowMessageAndClose(string message, EnUser user)
        {
            SelvabexDialogBox.Show(this, message
                               , null
                               , () =>
                               {
                                   Close(user);
                               }
                               , null);
        }

        /// <summary>
        /// The change-password screen opens from the dialog's callback rather than directly.
        /// </summary>
        public void ShowMessageAndOpenChangePasswordView(string message, BlChangeUserPassword blChangeUserPassword)
        {
            SelvabexDialogBox.Show(this, message
                              , null
                              , () =>
                              {
                                  OpenChagePassword(blChangeUserPassword);
                              }
                              , null);
        }

        /// <summary>
        /// Unlike Close, this does not finish the login activity, so it stays below the
        /// change-password screen.
        /// </summary>
        public void OpenChagePassword(BlChangeUserPassword blChangeUserPassword)
        {
            SharedObjects.ChangeUserPasswordBl = blChangeUserPassword;
            Intent newIntent = new Intent(this, typeof(ChangeUserPassword));
            StartActivity(newIntent);
        }

        /// <summary>
        /// Login runs as soon as the permission dialog returns, whatever the grantResults contain.
        /// </summary>
        void ActivityCompat.IOnRequestPermissionsResultCallback.OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
            LoginUser();
		}

        protected override void OnResume()
        {
            base.OnResume();

            // isPause is read before it is cleared, so after this activity's own OnPause it is
            // still true here and the resume action is skipped. isResumeRequired is cleared before
            // the call, so the action runs at most once per request.
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar.Invoke();
            }
            SharedObjects.isPause = false;

            // Returning from the sync screen completes the deferred navigation from Close.
            if (isSycViewDisplaying)
            {
                Intent newIntent = new Intent(this, typeof(MainDashboard));
                StartActivity(newIntent);
                Finish();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Read by OnResume of the next resumed screen.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }

        /// <summary>
        /// Buttons get the bold face and the text fields, link and checkbox get the normal face.
        /// </summary>
        void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(UserIdText);
            CustomisePropertyOfControl.SetCustomiseNormalFont(PasswordText);
            CustomisePropertyOfControl.SetCustomiseBoldFont(LoginBtn);
            CustomisePropertyOfControl.SetCustomiseNormalFont(forgotPwd);
            CustomisePropertyOfControl.SetCustomiseNormalFont(chkShowPassword);
            CustomisePropertyOfControl.SetCustomiseBoldFont(btnForParticipants);
        }
	}
}
