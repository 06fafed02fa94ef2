/*
 * Process-wide static slots through which screens hand objects and flags to each other. The object
 * fields are typed as object, so readers must cast them back. StatusDialog reads and writes
 * isPause and isResumeRequired: when its task finishes while isPause is set, it clears isPause,
 * sets isResumeRequired and leaves its close step in StatusDialog.ResumeProcessBar.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class SharedObjects
    {
        public static object ConferenceDetailBL = null;
        public static object InviteBL = null;
        public static object EditScheduleBl = null;
        public static object AudioProfileBl = null;
        public static object AddEditAudioProfileBl = null;
        public static object DialOut = null;
        public static object AddEditGroup = null;
        public static object AddEditContact = null;
        public static object Users = null;
        public static object ConferenceLog = null;
        public static object PbxDirectory = null;
        public static object AcdQueqeDetail = null;
        public static object SipDetail = null;
        public static object UpcomingEventDetails = null;
        public static bool refresh = false;
        public static bool deleteGroup = false;
        public static bool isPause = false;
        public static bool isResumeRequired = false;
        public static object RecurringConference = null;
        public static object sycContact = null;
        public static object DtmfProfileBl = null;
    }
}
