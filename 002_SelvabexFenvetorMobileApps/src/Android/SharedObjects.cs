/*
 * Process-wide static state shared between Android screens. It holds untyped objects handed from
 * one screen to another, a few flags, and typed business-layer instances. Fields start as null or
 * false until something assigns them.
 */
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared;



namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class SharedObjects
    {
        /// <summary>
        /// Readers must cast these object fields to the expected type, and a wrong or null value
        /// only shows up at that cast or on first use.
        /// </summary>
        public static object ConferenceDetailBL;
        public static object InviteBL;
        public static object EditScheduleBl;
        public static object AudioProfileBl;
        public static object AddEditAudioProfileBl;
        public static object DialOut;
        public static object AddEditGroup;
        public static object AddEditContact;
        public static object Users;
        public static object ConferenceLog;
        public static object PbxDirectory;
        public static object AcdQueqeDetail;
        public static object SipDetail;
        public static object UpcomingEventDetails;
        public static bool refresh;
        public static bool deleteGroup;
        /// <summary>
        /// StatusDialog reads this flag when its background work finishes. If it is true, closing
        /// the progress dialog is deferred instead of done at once.
        /// </summary>
        public static bool isPause = false;
        /// <summary>
        /// StatusDialog sets this when it defers closing, signalling that
        /// StatusDialog.ResumeProcessBar must be invoked on resume.
        /// </summary>
        public static bool isResumeRequired = false;
        public static object RecurringConference;
        public static object sycContact;
        public static object AudioConsoleBl;
        public static object DtmfProfileBl;
        public static object ConferenceDashboardBl;

        /// <summary>
        /// Typed business-layer instances, each null until assigned.
        /// </summary>
        public static BlUpcomingEvent UpcomingEventBl;
        public static BlAudioProfileDashboard AudioProfileDashboardBl;
        public static BlUserContactsGroups UserContactsGroupsBl;
        public static BlUserContact UserContactBl;
        public static BlConferenceLog ConferenceLogBl;
        public static BlConferenceRecordingLog ConferenceRecordingLogBl;
        public static BlUserPreferences UserPreferencesBl;
        public static BlPbxCallLog PbxCallLogBl;
        public static BlPbxDirectory PbxDirectoryBl;
        public static BlPbxCallRecordingLog PbxCallRecordingLogBl;
        public static BlPbxVoiceMailLog PbxVoiceMailLogBl;
        public static BlUserSipDetail UserSipDetailBl;
        public static BlUserPbxPreferences UserPbxPreferencesBl;
        public static BlChangeUserPassword ChangeUserPasswordBl;
    }
}
