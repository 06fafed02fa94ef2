/*
 * Loads the user's PBX settings into a preferences view, lets the user change the call forwarding
 * target in a separate view, then validates the settings and saves them back to the server. The
 * pbxSettings object is the shared state. LoadPreferences fills it, AddViewForwardingNumChange
 * reads it, SetForwardingNumber writes the new number into it, and SetPreferences copies the
 * view's toggles into it before sending it. actionResult and actionMessage carry each outcome from
 * a work method to its After method. All later steps dereference pbxSettings, so LoadPreferences
 * must have succeeded first.
 */
using System;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlUserPbxPreferences
    {
        private EnUser user;
        private IViewPbxPreferences viewPreference;
        /// <summary>
        /// Server copy of the settings, edited in place and sent back whole by SetPreferences.
        /// </summary>
        private PbxSetting pbxSettings;
        private IViewPbxForwardingNumChange viewForwardingNumChange;
        private ResponseCode actionResult = ResponseCode.NoResponse;
        /// <summary>
        /// Text shown by the After methods. Paths that do not set it keep the earlier value.
        /// </summary>
        private String actionMessage = String.Empty;

        public BlUserPbxPreferences(EnUser user)
        {
            this.user = user;
        }

        public void AddViewPreferences(IViewPbxPreferences view)
        {
            viewPreference = view;
        }

        /// <summary>
        /// Chooses the message at load time. An Ok result leaves actionMessage unchanged.
        /// </summary>
        public void LoadPreferences()
        {
            pbxSettings = user.GetPbxSetting(out actionResult);

            switch (actionResult)
            {
                case ResponseCode.AuthenticationError:
                    actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                    break;
                case ResponseCode.LoginPasswordExpired:
                    actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                    break;
                case ResponseCode.PbxExtensionNotValid:
                    actionMessage = OsSpecific.GetString("MSG_PBX_PREFERENCE_UPDATE_FAIL_CALL_FORWARD_ID");
                    break;
                case ResponseCode.Ok:
                    break;
                default:
                    actionMessage = OsSpecific.GetString("MSG_PBX_PREFERENCE_LOAD_ERROR") + actionResult.ToString();
                    break;
            }
        }

        /// <summary>
        /// Copies the settings to the view only on Ok. ReloadData runs on both paths so the view
        /// refreshes even after an error.
        /// </summary>
        public void AfterLoadPreferences()
        {
            if (actionResult == ResponseCode.Ok)
            {
                viewPreference.CallForwardingEnabled = pbxSettings.CallForwardingEnabled;
                viewPreference.RecordAllExternalCalls = pbxSettings.RecordAllExternalCalls;
                viewPreference.RecordAllInternalCalls = pbxSettings.RecordAllInternalCalls;
                viewPreference.RecordingEmailEnabled = pbxSettings.RecordingEmailEnabled;
                viewPreference.VoiceMailEmailEnabled = pbxSettings.VoiceMailEmailEnabled;

                // The server's flag decides whether the view lets the user change the recording
                // options.
                viewPreference.AllowUpdateRecordingSetting = pbxSettings.RecodingSettingsChangeAllowed;
                viewPreference.ForwardOn = pbxSettings.CallForwardToPhoneNumber;
            }
            else
            {
                viewPreference.ShowError(actionMessage);
            }

            viewPreference.ReloadData();
        }

        /// <summary>
        /// Checks the forwarding number held in pbxSettings, which SetForwardingNumber updates, not
        /// a field on the preferences view. A null or blank number asks for one.
        /// </summary>
        private bool ValidateNewPbxSettings()
        {
            // The enabled flag comes from the view, which holds the value being saved, not from
            // pbxSettings.
            if (viewPreference.CallForwardingEnabled)
            {
                if (String.IsNullOrWhiteSpace(pbxSettings.CallForwardToPhoneNumber))
                {
                    actionMessage = OsSpecific.GetString("MSG_SPECIFY_CALL_FORWARD_NO");
                    actionResult = ResponseCode.InvalidDataOrArgument;
                    return false;
                }

                // Both sides are trimmed before comparing, so " 201" and "201 " count as the same
                // extension and forwarding is refused.
                if (pbxSettings.CallForwardToExtension && pbxSettings.CallForwardToPhoneNumber.Trim() == user.PbxPhoneExtension.Trim())
                {
                    actionMessage = OsSpecific.GetString("MSG_PBX_CALL_FORWARD_NOT_ALLOW_EXN");
                    actionResult = ResponseCode.InvalidDataOrArgument;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// When validation fails, nothing is sent. actionResult and actionMessage were already set
        /// by ValidateNewPbxSettings, so AfterSetPreferences shows that error.
        /// </summary>
        public void SetPreferences()
        {
            if (ValidateNewPbxSettings())
            {
                // The forwarding number is not copied here; SetForwardingNumber has already placed
                // it in pbxSettings.
                pbxSettings.CallForwardingEnabled = viewPreference.CallForwardingEnabled;
                pbxSettings.RecordAllExternalCalls = viewPreference.RecordAllExternalCalls;
                pbxSettings.RecordAllInternalCalls = viewPreference.RecordAllInternalCalls;
                pbxSettings.RecordingEmailEnabled = viewPreference.RecordingEmailEnabled;
                pbxSettings.VoiceMailEmailEnabled = viewPreference.VoiceMailEmailEnabled;

                actionResult = user.SetPbxSetting(pbxSettings);

                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        // Ok sets a success text, which AfterSetPreferences shows as a message
                        // rather than an error.
                        actionMessage = OsSpecific.GetString("MSG_PBX_PREFERECES_UPDATED");
                        break;
                    case ResponseCode.AuthenticationError:
                        actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    case ResponseCode.PbxExtensionNotExists:
                        actionMessage = OsSpecific.GetString("MSG_PBX_PREFERENCE_UPDATED_ERROR_EXTN_NOT_EXITS");
                        break;
                    case ResponseCode.PbxExtensionNotValid:
                        actionMessage = OsSpecific.GetString("MSG_CALL_FORWORD_EXTN_NOT_VAILD");
                        break;
                    default:
                        actionMessage = OsSpecific.GetString("MSG_PBX_PREFERENCE_UPDATED_ERROR") + actionResult.ToString();
                        break;
                }
            }
        }

        public void AfterSetPreferences()
        {
            if (actionResult == ResponseCode.Ok)
            {
                viewPreference.ShowMessage(actionMessage);
            }
            else
            {
                viewPreference.ShowError(actionMessage);
            }
        }

        /// <summary>
        /// The preferences view opens the forwarding screen, which calls AddViewForwardingNumChange
        /// through the instance passed here.
        /// </summary>
        public void AskToShowForwardingNumChageView()
        {
            viewPreference.ShowForwardingNumChangeView(this);
        }

        /// <summary>
        /// Stores the view so SetForwardingNumber can read the user's entries from it later.
        /// </summary>
        public void AddViewForwardingNumChange(IViewPbxForwardingNumChange view)
        {
            viewForwardingNumChange = view;

            view.ForwardingOnExtension = pbxSettings.CallForwardToExtension;
            view.ExternalCallingAllowed = pbxSettings.ExternalCallingAllowed;

            // Without external calling, the view is forced to extension forwarding whatever the
            // stored setting says.
            if(!pbxSettings.ExternalCallingAllowed)
            {
                view.ForwardingOnExtension = true;
            }

            view.ForwardingNumber = pbxSettings.CallForwardToPhoneNumber;
        }

        /// <summary>
        /// Updates only the local settings and the preferences view. Nothing reaches the server
        /// until SetPreferences runs.
        /// </summary>
        public void SetForwardingNumber()
        {
            pbxSettings.CallForwardToExtension = viewForwardingNumChange.ForwardingOnExtension;
            String forwardingNum = viewForwardingNumChange.ForwardingNumber;
            // One chained assignment sets the same string on pbxSettings and on the view's
            // ForwardOn.
            this.viewPreference.ForwardOn = this.pbxSettings.CallForwardToPhoneNumber = forwardingNum;
            viewPreference.ReloadData();
        }
    }
}
