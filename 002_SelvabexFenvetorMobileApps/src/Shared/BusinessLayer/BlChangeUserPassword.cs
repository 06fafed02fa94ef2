/*
 * Drives the change-password screen: it checks the three password fields held by the attached
 * view, asks the user entity to change the password, and turns the outcome into a localized
 * message. ChangePassword stores its result and message in fields, and AfterChangePassword then
 * reads those fields to update the view. So AddView must be called first, then ChangePassword,
 * then AfterChangePassword. On success the entity is logged out and the view is asked to start its
 * logout, which can reach the callback passed to the constructor through Logout.
 */
using System.Text.RegularExpressions;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlChangeUserPassword
    {
        #region Variables

        /// <summary>
        /// Optional callback run by Logout; it may be null.
        /// </summary>
        logoutUser userLogOutMethod;
        IViewUserPasswordChange viewUserPasswordChange;
        EnUser user;
        /// <summary>
        /// Outcome and text of the last ChangePassword call, read later by AfterChangePassword.
        /// </summary>
        ResponseCode actionResult;
        string actionMessage;

        #endregion

        #region Constructor

        public BlChangeUserPassword(EnUser user, logoutUser userLogOutMethod)
        {
            this.userLogOutMethod = userLogOutMethod;
            this.user = user;
        }

        #endregion

        #region Methods

        public void AddView(IViewUserPasswordChange viewUserPasswordChange)
        {
            this.viewUserPasswordChange = viewUserPasswordChange;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, setting an Error result
        /// and a message naming that failure. For example, a new password "Ab1!" that matches its
        /// confirmation fails on length before the character rules are tried.
        /// </summary>
        private bool Validation()
        {
            // Matches only when the text contains at least one digit, one uppercase letter, one
            // lowercase letter and one of the listed punctuation characters, in any position.
            Regex pwdMatching = new Regex("(?:(?=.*[0-9]+)(?=.*[A-Z]+)(?=.*[a-z]+)(?=.*[\\]\\\\[\\`~!@#$%^&*()_|\\{\\\\}\\/\\/+\\/=\\/\\-|:;',.?]+))+");
            Regex pwdNotMatching = new Regex("(<|>)");

            if (string.IsNullOrEmpty(viewUserPasswordChange.OldPassword) || string.IsNullOrWhiteSpace(viewUserPasswordChange.OldPassword))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_OLD_PASSWORD");
                actionResult = ResponseCode.Error;
                return false;
            }
            if (string.IsNullOrEmpty(viewUserPasswordChange.NewPassword) || string.IsNullOrWhiteSpace(viewUserPasswordChange.NewPassword))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_NEW_PASSWORD");
                actionResult = ResponseCode.Error;
                return false;
            }
            if (string.IsNullOrEmpty(viewUserPasswordChange.ConfirmPassword) || string.IsNullOrWhiteSpace(viewUserPasswordChange.ConfirmPassword))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_CONFIRM_PASSWORD");
                actionResult = ResponseCode.Error;
                return false;
            }
            // The entered old password is hashed and compared with user.Password, so the stored
            // value must be in the same MD5 hash form.
            if (Utility.GetMd5Hash(viewUserPasswordChange.OldPassword) != user.Password)
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_CORRECT_OLD_PASSWORD");
                actionResult = ResponseCode.Error;
                return false;
            }
            if (viewUserPasswordChange.NewPassword != viewUserPasswordChange.ConfirmPassword)
            {
                actionMessage = OsSpecific.GetString("MSG_PASSWORD_NOT_MATCHING");
                actionResult = ResponseCode.Error;
                return false;
            }
            if (viewUserPasswordChange.NewPassword.Length < 8)
            {
                actionMessage = OsSpecific.GetString("MSG_PASSWORD_LENGTH");
                actionResult = ResponseCode.Error;
                return false;
            }

            // Any < or > in the new password is rejected before the strength rule is checked.
            if (pwdNotMatching.Match(viewUserPasswordChange.NewPassword).Success)
            {
                actionMessage = OsSpecific.GetString("MSG_PASSWORD_AVOIDING_CHARECTER");
                actionResult = ResponseCode.Error;
                return false;
            }

            if (!pwdMatching.Match(viewUserPasswordChange.NewPassword).Success)
            {
                actionMessage = OsSpecific.GetString("MSG_PASSWORD_HINT");
                actionResult = ResponseCode.Error;
                return false;
            }

            return true;
        }

        public void ChangePassword()
        {
            if (Validation())
            {
                // Reached only when every check passes; otherwise the result and message set by
                // Validation stay in place for AfterChangePassword.
                actionResult = user.ChangePassword(viewUserPasswordChange.NewPassword);
                switch (actionResult)
                {
                    case ResponseCode.Success:
                        // After a successful change the entity's session is ended at once, before
                        // the view is told to log out in AfterChangePassword.
                        user.Logout();
                        actionMessage = OsSpecific.GetString("MSG_USER_PASSWARD_CHANGED");
                        break;
                    case ResponseCode.Gateway_Login_Error:
                        actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                        break;
                    default:
                        // Unexpected codes are shown with the code name appended to the message.
                        actionMessage = OsSpecific.GetString("MSG_USER_PASSWARD_NOT_CHANGED") + actionResult.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Shows whatever message the last ChangePassword left, including validation errors, and
        /// starts the view's logout only on Success.
        /// </summary>
        public void AfterChangePassword()
        {
            viewUserPasswordChange.ShowMessage(actionMessage);
            if (actionResult == ResponseCode.Success)
            {
                viewUserPasswordChange.InitLogout();
            }
        }

        public void Logout()
        {
            if (userLogOutMethod != null)
            {
                userLogOutMethod.Invoke();
            }
        }

        /// <summary>
        /// Signature of the callback given to the constructor: no arguments and no result.
        /// </summary>
        public delegate void logoutUser();

        #endregion
    }
}
