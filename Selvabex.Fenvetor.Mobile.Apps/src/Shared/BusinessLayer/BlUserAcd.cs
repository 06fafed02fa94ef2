/*
 * Loads the user's ACD list from the server and shows it, then fills a detail view from whichever
 * ACD the list view has selected. LoadUserAcd stores both the list and the result code, and
 * AfterLoadUserAcd reads them, so the two must run in that order. The list view's SelectedAcd is
 * the only link between the list and the detail screen.
 */
using System.Collections.Generic;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlUserAcd
    {
        private EnUser user;
        private IViewUserAcd viewUserAcds;
        private List<ACD> userAcd;
        private ResponseCode actionResult = ResponseCode.NoResponse;

        public BlUserAcd(EnUser user)
        {
            this.user = user;
        }

        public void AddViewUserAcd(IViewUserAcd acdView)
        {
            viewUserAcds = acdView;
        }
        public void LoadUserAcd()
        {
            // Stores the result code in actionResult for AfterLoadUserAcd to read.
            userAcd = user.GetAcd(out actionResult);
        }

        public void AfterLoadUserAcd()
        {
            if (actionResult == ResponseCode.Ok)
            {
                // The view receives a copy, so changes it makes do not alter userAcd.
                viewUserAcds.Acds = new List<ACD>(userAcd);
                viewUserAcds.ShowData();
            }
            else
            {
                // On failure the view still gets an empty list and is redrawn before the error is
                // shown.
                viewUserAcds.Acds = new List<ACD>();
                viewUserAcds.ShowData();

                switch (actionResult)
                {
                    case ResponseCode.AuthenticationError:
                        viewUserAcds.ShowError(OsSpecific.GetString("MSG_AUTH_ERROR"));
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        viewUserAcds.ShowError(OsSpecific.GetString("MSG_PASSWORD_EXPIRE"));
                        break;
                    case ResponseCode.Ok:
                        break;
                    default:
                        viewUserAcds.ShowError(OsSpecific.GetString("MSG_ACD_LOAD_ERROR") + actionResult.ToString());
                        break;
                }
            }
        }
        /// <summary>
        /// Opens the detail screen only when an ACD is selected. The instance passed in is what the
        /// detail view uses to call AddViewAcdDetailView.
        /// </summary>
        public void AskToShowAcdDetailView()
        {
            if (viewUserAcds.SelectedAcd != null)
            {
                viewUserAcds.ShowAcdDetailView(this);
            }
        }

        /// <summary>
        /// Reads SelectedAcd with no null check, relying on AskToShowAcdDetailView having checked
        /// it.
        /// </summary>
        public void AddViewAcdDetailView(IViewAcdDetail view)
        {
            view.AgentLoginRequired = viewUserAcds.SelectedAcd.AgentLoginRequired;
            view.Id = viewUserAcds.SelectedAcd.Id;
            view.Name = viewUserAcds.SelectedAcd.Name;
            view.Online = viewUserAcds.SelectedAcd.Online;
            view.OnlineTime = viewUserAcds.SelectedAcd.OnlineTime;
            view.AcdCode = viewUserAcds.SelectedAcd.AcdCode;
        }
    }
}
