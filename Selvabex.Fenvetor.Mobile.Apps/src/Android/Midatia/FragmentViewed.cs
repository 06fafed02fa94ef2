/*
 * Names fifteen screens with explicit consecutive values 0 to 14, so each member keeps its integer
 * if the list is reordered.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public enum FragmentViewed
    {
        ContactManagement = 0,
        Dashboard = 1,
        AudioProfile = 2,
        Preference = 3,
        PasswordChange = 4,
        ConferenceLogs = 5,
        ConferenceRecordingLog = 6,
        PbxCallLog = 7,
        PbxDirectory = 8,
        PbxPreferences = 9,
        PbxSipAccountDetail = 10,
        PbxCallRecording = 11,
        PbxVoiceMailRecording = 12,
        PbxAcdQueqe = 13,
        UpcomingEvent = 14
    }
}
