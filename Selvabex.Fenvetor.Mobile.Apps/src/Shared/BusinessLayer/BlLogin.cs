/*
 * Runs sign-in for a login view in two steps. Login checks the form, calls the server through the
 * user entity and records each result in fields. AfterLogin then reads those fields and either
 * shows an error or closes the view with the user. Login shows nothing to the view by itself, so
 * callers must run AfterLogin after it. Anonymous sign-in skips the form and the server and goes
 * straight to AfterLogin with a successful login result.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlLogin
    {
        private IViewLogin loginView;
        /// <summary>
        /// All results start as NoResponse, which AfterLogin treats as failure until a call sets
        /// them.
        /// </summary>
        private ResponseCode loginResult = ResponseCode.NoResponse;
        private ResponseCode loadConferenceResult = ResponseCode.NoResponse;
        private ResponseCode loadUserConfSettings = ResponseCode.NoResponse;
        private String errorMessage = String.Empty;
        /// <summary>
        /// This user object is the one Login fills and the one handed to the view on close.
        /// </summary>
        private EnUser user = new EnUser();

        public BlLogin(IViewLogin view)
        {
            loginView = view;
        }

        public void LoginAsAnonymous()
        {
            user.IsAnonymous = true;
            loginResult = ResponseCode.Ok;
            AfterLogin();
        }

        /// <summary>
        /// If Validate fails, loginResult keeps its earlier value, which is NoResponse on first
        /// use, so AfterLogin falls to its last branch and shows the validation message.
        /// </summary>
        public void Login()
        {

            if (Validate())
            {
                loginResult = user.Login(loginView.UserId, loginView.Passward);
                // Conferences and settings are only loaded for users allowed to conference, so
                // their results stay NoResponse otherwise.
                if (loginResult == ResponseCode.Ok && user.ConferencingAllowed)
                {
                    loadConferenceResult = user.LoadUpCommingConference();
                    loadUserConfSettings = user.LoadConferenceSettings();
                }

                switch (loginResult)
                {
                    case ResponseCode.Ok:
                        errorMessage = string.Empty;
                        break;
                    // NoResponse here means the login call gave no answer, shown as an
                    // unreachable server.
                    case ResponseCode.NoResponse:
                        errorMessage = OsSpecific.GetString("MSG_SERVER_UNREACHABLE");
                        break;
                    case ResponseCode.AuthenticationError:
                        errorMessage = OsSpecific.GetString("MSG_ID_PASSWORD");
                        break;
                    // An expired password turns off both permissions on the user, and AfterLogin
                    // still closes the view with that user after showing the message.
                    case ResponseCode.LoginPasswordExpired:
                        user.ConferencingAllowed = false;
                        user.PbxAllowed = false;
                        errorMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    default:
                        // Any other code appends its enum name, for example the failure text
                        // followed by InvalidDataOrArgument.
                        errorMessage = OsSpecific.GetString("MSG_AUTHENTICATION_FAILED") + loginResult.ToString();
                        break;
                }
            }
        }

        public void AfterLogin()
        {
            if (loginResult == ResponseCode.Ok)
            {
                // The conference load is checked first, so when both loads fail only that error is
                // reported; users without conferencing skip both checks.
                if (user.ConferencingAllowed && loadConferenceResult != ResponseCode.Ok)
                {

                    string message = OsSpecific.GetString("MSG_CONFERENCE_LOAD_ERROR") + loadConferenceResult;
                    loginView.ShowMessage(message);
                }
                else if (user.ConferencingAllowed && loadUserConfSettings != ResponseCode.Ok)
                {
                    string message = OsSpecific.GetString("MSG_USER_CONF_SETTING_LOAD_ERROR") + loadUserConfSettings.ToString();
                    loginView.ShowMessage(message);
                }
                else
                {
                    // The view closes with the user only when login and, for conferencing users,
                    // both loads succeeded. The app's first run offers the contact sync first.
                    if (user.ConferencingAllowed && OsSpecific.IsNewApp())
                        loginView.ShowSyncContactView(new BlSyncContact(user));
                    loginView.Close(user);
                }
            }
            else if (loginResult == ResponseCode.LoginPasswordExpired)
            {
                loginView.ShowMessageAndClose(errorMessage, user);
            }
            else
            {
                loginView.ShowMessage(errorMessage);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: empty id, id not an email, then empty
        /// password. An id that is not an email gets the same message as wrong credentials. Only
        /// input that passes is trimmed and written back to the view, so Login sends the trimmed
        /// values.
        /// </summary>
        private bool Validate()
        {

            if (String.IsNullOrEmpty(loginView.UserId))
            {
                errorMessage = OsSpecific.GetString("MSG_SPECIFY_USER_NAME");
                return false;
            }
            else if (!Utility.IsValidEmail(loginView.UserId))
            {
                errorMessage = OsSpecific.GetString("MSG_ID_PASSWORD");
                return false;
            }

            else if (string.IsNullOrEmpty(loginView.Passward))
            {

                errorMessage = OsSpecific.GetString("MSG_SPECIFY_PASSWORD");
                return false;
            }

            loginView.UserId = loginView.UserId.Trim();
            loginView.Passward = loginView.Passward.Trim();
            return true;

        }
    }
}
