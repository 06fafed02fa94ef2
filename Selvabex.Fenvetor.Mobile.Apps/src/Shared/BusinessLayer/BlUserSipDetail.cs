/*
 * Loads the user's SIP registration details into a view, opens child views for inward access
 * numbers, account domains and PBX password reset, and resets that password through the server.
 * Loading only happens when the user has PBX access and a non-blank extension. AfterLoadSipDetail
 * repeats that check to decide which message to show. sipDetail is shared between the load, the
 * reset view's starting password and the reset result. actionResult carries each server outcome to
 * the matching After method.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlUserSipDetail
    {
        private EnUser user;
        private IViewUserSipDetail view;
        /// <summary>
        /// Last details from the server. AddResetPbxPasswordView reads it, and
        /// AfterResetPbxPassword updates its Password.
        /// </summary>
        private UserSipDetail sipDetail;
        private ResponseCode actionResult = ResponseCode.NoResponse;
        private IViewResetPbxPassword resetPbxPasswordView;
        private string newPassword;

        public BlUserSipDetail(EnUser user)
        {
            this.user = user;
        }

        public void AddView(IViewUserSipDetail view)
        {
            this.view = view;
        }

        /// <summary>
        /// Does nothing without PBX access or with a blank extension, leaving actionResult
        /// unchanged.
        /// </summary>
        public void AskToLoadSipDetail()
        {
            if (user.PbxAllowed && !string.IsNullOrWhiteSpace(user.PbxPhoneExtension))
            {
                this.sipDetail = user.GetSipDetail(out actionResult);

                if (actionResult == ResponseCode.Ok)
                {
                    this.view.Domain = this.sipDetail.Domain;
                    this.view.Extension = this.sipDetail.Extension;
                    this.view.InwardAccessNumbers = this.sipDetail.InwardAccessNumbers;
                    this.view.Status = this.sipDetail.Status;
                    this.view.OnlineTime = this.sipDetail.OnlineTime;
                    this.view.Password = this.sipDetail.Password;
                    this.view.RegistrationDetail = this.sipDetail.RegistrationDetail;
                    this.view.AccountDomains = this.sipDetail.AccountDomains;
                    this.view.DataLoaded = true;
                }
                else
                {
                    // On failure the visible fields are blanked. AccountDomains and DataLoaded are
                    // not assigned on this path.
                    this.view.Domain = string.Empty;
                    this.view.Extension = string.Empty;

                    // An existing list is cleared in place; a new one is created only when the
                    // view has none.
                    if (this.view.InwardAccessNumbers == null)
                    {
                        this.view.InwardAccessNumbers = new List<string>();
                    }
                    else
                    {
                        this.view.InwardAccessNumbers.Clear();
                    }

                    this.view.Status = PbxExtensionStatus.Offline;
                    this.view.OnlineTime = DateTime.MinValue;
                    this.view.Password = string.Empty;
                    this.view.RegistrationDetail = string.Empty;
                }
            }
        }

        /// <summary>
        /// ShowDetail runs on every path, after any error message.
        /// </summary>
        public void AfterLoadSipDetail()
        {
            if (user.PbxAllowed && !string.IsNullOrWhiteSpace(user.PbxPhoneExtension))
            {
                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        break;
                    case ResponseCode.AuthenticationError:
                        view.ShowError(OsSpecific.GetString("MSG_AUTH_ERROR"));
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        view.ShowError(OsSpecific.GetString("MSG_PASSWORD_EXPIRE"));
                        break;
                    default:
                        view.ShowError(OsSpecific.GetString("MSG_SIP_DETAIL_LOAD_ERROR") + actionResult.ToString());
                        break;
                }
            }
            else
            {
                view.ShowError(OsSpecific.GetString("MSG_NO_PBX_EXTENSION_ASSIGN"));
            }

            view.ShowDetail();
        }

        /// <summary>
        /// Opens the child view only when there is at least one number. The instance passed in lets
        /// that view call AddInwardAccessView.
        /// </summary>
        public void AskToShowInwardAccessView()
        {
            if (view.InwardAccessNumbers != null && view.InwardAccessNumbers.Count > 0)
            {
                view.ShowInwardAccessNumberView(this);
            }
        }

        /// <summary>
        /// The parameter hides the field, so this.view is the details view being copied from.
        /// </summary>
        public void AddInwardAccessView(IViewInwardAccessNumber view)
        {
            view.Numbers = new List<string>(this.view.InwardAccessNumbers);

        }

        public void AskToShowAccountDomains()
        {
            if (view.AccountDomains != null && view.AccountDomains.Count > 0)
            {
                view.ShowAccountDomainsView(this);
            }
        }

        public void AddAccountDomainsView(IViewPbxDomain view)
        {
            view.Domains = new List<string>(this.view.AccountDomains);
        }

        /// <summary>
        /// The reset view calls AddResetPbxPasswordView through the instance passed here.
        /// </summary>
        public void AskToShowResetPbxPasswordView()
        {
            view.ShowResetPbxPasswordView(this);
        }

        public void AddResetPbxPasswordView(IViewResetPbxPassword view)
        {
            this.resetPbxPasswordView = view;
            // Reads sipDetail with no null check, so a successful load must come first.
            this.resetPbxPasswordView.Password = sipDetail.Password;
        }

        public void AskToResetPbxPassword()
        {
            // The server returns the new password, held until AfterResetPbxPassword applies it.
            newPassword = user.ResetPbxPassword(out actionResult);
        }

        public void AfterResetPbxPassword()
        {
            if (actionResult == ResponseCode.Ok)
            {
                // Updating both sipDetail and the details view means a reset view opened later
                // starts with the new password.
                this.view.Password = this.sipDetail.Password = newPassword;
                this.view.ShowDetail();
                resetPbxPasswordView.ShowMessage(OsSpecific.GetString("MSG_PBX_PASSWORD_RESET"));
            }
            else if (actionResult == ResponseCode.LoginPasswordExpired)
            {
                resetPbxPasswordView.ShowMessage(OsSpecific.GetString("MSG_PASSWORD_EXPIRE"));
            }
            else
            {
                // Concatenation appends the enum's name to the message.
                resetPbxPasswordView.ShowMessage(OsSpecific.GetString("MSG_PBX_PASSWORD_RESET_ERROR") + actionResult);
            }

            // The reset view is closed after every outcome, success or not.
            resetPbxPasswordView.CloseView();
        }
    }
}
