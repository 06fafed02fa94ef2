/*
 * Checks a password-change form read from an attached view, then asks the user entity to change
 * the password and reports the outcome back to the view. ChangePassword stores a response code and
 * a localized message in fields, and AfterChangePassword reads them to show the message and, on
 * success, asks the view to start a logout. Logout then runs the delegate given to the
 * constructor. AddView must be called before ChangePassword, because the validation reads every
 * field from the view.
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
		public delegate void logoutUser();

		logoutUser userLogOutMethod;

		private IViewUserPasswordChange viewUserPasswordChange;
		private EnUser user;

		private ResponseCode actionResult;
		private string actionMessage;

		public BlChangeUserPassword (EnUser user, logoutUser userLogOutMethod)
		{
			this.userLogOutMethod = userLogOutMethod;
			this.user = user;
		}

		public void AddView (IViewUserPasswordChange viewUserPasswordChange)
		{
			this.viewUserPasswordChange = viewUserPasswordChange;
		}

		/// <summary>
		/// Runs the checks in a fixed order and stops at the first failure, so only one message is
		/// reported. Each failure sets actionMessage and uses InvalidDataOrArgument.
		/// </summary>
		private bool Validation ()
		{
			// The lookaheads require at least one digit, one uppercase letter, one lowercase
			// letter and one character from the punctuation class. For example, "Passw0rd!"
			// matches, but "Password1" fails because it has no such symbol.
			Regex alphanumeric = new Regex (@"(?:(?=.*[0-9]+)(?=.*[A-Z]+)(?=.*[a-z]+)(?=.*[\]\\[\`~!@#$%^&*()_|\{\\}\/\/+\/=\/\-|:;',.?]+))+");
			// Any '<' or '>' anywhere in the new password rejects it.
			Regex specialCharRegex = new Regex (@"(<|>)");
			if (string.IsNullOrEmpty (viewUserPasswordChange.OldPassword) || string.IsNullOrWhiteSpace (viewUserPasswordChange.OldPassword)) {
				actionMessage = OsSpecific.GetString ("MSG_SPECIFY_OLD_PASSWORD");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}
			if (string.IsNullOrEmpty (viewUserPasswordChange.NewPassword) || string.IsNullOrWhiteSpace (viewUserPasswordChange.NewPassword)) {
				actionMessage = OsSpecific.GetString ("MSG_SPECIFY_NEW_PASSWORD");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}
			if (string.IsNullOrEmpty (viewUserPasswordChange.ConfirmPassword) || string.IsNullOrWhiteSpace (viewUserPasswordChange.ConfirmPassword)) {
				actionMessage = OsSpecific.GetString ("MSG_SPECIFY_CONFIRM_PASSWORD");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}

			// The typed old password is hashed before comparison, so user.Password must hold the
			// hash in the same form produced by Utility.GetMd5Hash.
			if (Utility.GetMd5Hash (viewUserPasswordChange.OldPassword) != user.Password) {
				actionMessage = OsSpecific.GetString ("MSG_SPECIFY_CORRECT_OLD_PASSWORD");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}

			// This match check runs before the length check, so a short password that also differs
			// from its confirmation reports the mismatch.
			if (viewUserPasswordChange.NewPassword != viewUserPasswordChange.ConfirmPassword) {
				actionMessage = OsSpecific.GetString ("MSG_PASSWORD_NOT_MATCHING");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}
			// Eight characters is the minimum. "Ab1!" is rejected here before the character rules
			// are tried.
			if (viewUserPasswordChange.NewPassword.Length < 8) {
				actionMessage = OsSpecific.GetString ("MSG_PASSWORD_LENGTH");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}
				
			if (specialCharRegex.Match (viewUserPasswordChange.NewPassword).Success) {
				actionMessage = OsSpecific.GetString ("MSG_PASSWORD_AVOIDING_CHARECTER");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}
			if (!alphanumeric.Match (viewUserPasswordChange.NewPassword).Success) {
				actionMessage = OsSpecific.GetString ("MSG_PASSWORD_HINT");
				actionResult = ResponseCode.InvalidDataOrArgument;
				return false;
			}
			return true;
		}

		public void ChangePassword ()
		{
			// When validation fails, the fields keep the validation message and the entity is not
			// called.
			if (Validation ()) {
				actionResult = user.ChangePassword (viewUserPasswordChange.NewPassword);
				switch (actionResult) {
				case ResponseCode.Ok:
					actionMessage = OsSpecific.GetString ("MSG_USER_PASSWARD_CHANGED");
					break;
				case ResponseCode.AuthenticationError:
					actionMessage = OsSpecific.GetString ("MSG_AUTH_ERROR");
					break;
				default:
					// Unexpected codes append the enum name to the generic failure text.
					actionMessage = OsSpecific.GetString ("MSG_USER_PASSWARD_NOT_CHANGED") + actionResult.ToString ();
					break;
				}
			}
		}

		public void AfterChangePassword ()
		{
			// Shows whichever message the last ChangePassword left, including a validation
			// message.
			viewUserPasswordChange.ShowMessage (actionMessage);
			// Only a successful change starts the logout through the view.
			if (actionResult == ResponseCode.Ok) {
				viewUserPasswordChange.InitLogout ();
			}
		}

		public void Logout ()
		{
			userLogOutMethod ();
		}
	}
}
