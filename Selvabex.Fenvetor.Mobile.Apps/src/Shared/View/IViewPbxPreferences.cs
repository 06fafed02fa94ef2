/*
 * Contract for a PBX preferences screen holding flags for call forwarding, call recording and
 * email delivery, plus a forwarding target. It also declares reload, error and message display.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewPbxPreferences
    {
        bool CallForwardingEnabled { get; set; }
        bool RecordAllExternalCalls { get; set; }
        bool RecordAllInternalCalls { get; set; }
        bool RecordingEmailEnabled { get; set; }
        bool VoiceMailEmailEnabled { get; set; }
        bool AllowUpdateRecordingSetting { get; set; }
        string ForwardOn { get; set; }
        void ReloadData();
        void ShowError(string error);
        void ShowMessage(string message);
        /// <summary>
        /// The current BlUserPbxPreferences instance is passed to the forwarding-number screen
        /// being opened, so that screen can work on the same object.
        /// </summary>
        void ShowForwardingNumChangeView(BlUserPbxPreferences bl);
    }
}
