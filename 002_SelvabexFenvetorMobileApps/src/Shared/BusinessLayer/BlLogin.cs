/*
 * Drives sign-in for the login view. Login validates the typed id and password, authenticates the
 * user, loads upcoming conferences and conference settings when the user may conference, and maps
 * the response code to a localized message. AfterLogin then closes the view with the user, shows
 * an error, or opens the change-password view for an expired password. LoginAsAnonymous skips the
 * server and goes straight to AfterLogin. The two methods share results through fields, so
 * AfterLogin must follow Login.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;
    public class BlLogin
    {
        IViewLogin loginView;
        /// <summary>
        /// These start as SERVER_ERROR so that a step that never ran counts as failed; AfterLogin
        /// checks the two load results only when the user may conference.
        /// </summary>
        ResponseCode loginResult = ResponseCode.SERVER_ERROR;
        ResponseCode loadConferenceResult = ResponseCode.SERVER_ERROR;
        ResponseCode loadUserConfSettings = ResponseCode.SERVER_ERROR;
        string errorMessage = string.Empty;
        EnUser user = new EnUser();

        public BlLogin(IViewLogin view) 
        {
            this.loginView = view;
        }

        public void LoginAsAnonymous()
        {
            // No server call is made. If the user object reports conferencing allowed, the
            // conference load that never ran counts as failed in AfterLogin.
            this.user.IsAnonymous = true;
            this.loginResult = ResponseCode.SUCCESS;
            this.AfterLogin();
        }
        
        public void Login()
        {
            
            // When validation fails, loginResult keeps its earlier value. On a first attempt it is
            // still SERVER_ERROR, so AfterLogin shows the validation message.
            if (this.Validate())
            {
                this.loginResult = this.user.Login(this.loginView.UserId, this.loginView.Passward);
                if (this.loginResult == ResponseCode.SUCCESS && this.user.ConferencingAllowed)
                {
                    this.loadConferenceResult = this.user.LoadUpCommingConference();
                    this.loadUserConfSettings = this.user.LoadConferenceSettings();
                }
                // PBX access needs both the server's permission and a visible PBX section in the
                // branding.
                this.user.PbxAllowed = BrandingSpecific.IsPbxSectionVisable() && this.user.PbxAllowed;
                switch (this.loginResult)
                {
                    case ResponseCode.SUCCESS:
                        this.errorMessage = string.Empty;
                        break;
                    case ResponseCode.SERVER_ERROR:
                        this.errorMessage = OsSpecific.GetString("MSG_SERVER_UNREACHABLE");
                        break;
                    case ResponseCode.INVALID_ARGUMENTS:
                        this.errorMessage = OsSpecific.GetString("MSG_ID_PASSWORD");
                        break;
                    // An expired password turns off conferencing and PBX access for this user
                    // object, and AfterLogin routes to the change-password view.
                    case ResponseCode.PASSWORD_EXPIRED:
                        this.user.ConferencingAllowed = false;
                        this.user.PbxAllowed = false;
                        this.errorMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    case ResponseCode.USER_NOT_EXIST:
                    default:
                        this.errorMessage = OsSpecific.GetString("MSG_AUTHENTICATION_FAILED") + this.loginResult.ToString();
                        break;
                }
            }
        }

        public void AfterLogin()
        {
            if (this.loginResult == ResponseCode.SUCCESS)
            {
                // The conference load is checked before the settings load, so only the first
                // failure is shown and the view stays open.
                if (this.user.ConferencingAllowed && this.loadConferenceResult != ResponseCode.SUCCESS)
                {
                    string errorMessage = OsSpecific.GetString("MSG_CONFERENCE_LOAD_ERROR") + this.loadConferenceResult;
                    this.loginView.ShowMessage(errorMessage);
                } 
                else if (this.user.ConferencingAllowed && this.loadUserConfSettings != ResponseCode.SUCCESS)
                {
                    string errorMessage = OsSpecific.GetString("MSG_USER_CONF_SETTING_LOAD_ERROR") + this.loadUserConfSettings;
                    this.loginView.ShowMessage(errorMessage);
                }
                else 
                {
                    this.loginView.Close(this.user);
                }
            }
            else if (this.loginResult == ResponseCode.PASSWORD_EXPIRED)
            {
                this.loginView.ShowMessageAndOpenChangePasswordView(this.errorMessage, new BlChangeUserPassword(this.user, null));
            }
            else
            {
                this.loginView.ShowMessage(this.errorMessage);
            }
        }    

        /// <summary>
        /// Trimming happens only after all checks pass. The trimmed values are written back to the
        /// view so that Login sends them.
        /// </summary>
        bool Validate()
        {
            if (string.IsNullOrEmpty(this.loginView.UserId))
            {
                this.errorMessage = OsSpecific.GetString("MSG_SPECIFY_USER_NAME");
                return false;
            }
            else if (!Utility.IsValidEmail(this.loginView.UserId))
            {
                this.errorMessage = OsSpecific.GetString("MSG_ID_PASSWORD");
                return false;
            }
            else if (string.IsNullOrEmpty(this.loginView.Passward))
            {
                this.errorMessage = OsSpecific.GetString("MSG_SPECIFY_PASSWORD");
                return false;
            }

            this.loginView.UserId = this.loginView.UserId.Trim();
            this.loginView.Passward = this.loginView.Passward.Trim();

            return true;
        } 
    }
    
}
