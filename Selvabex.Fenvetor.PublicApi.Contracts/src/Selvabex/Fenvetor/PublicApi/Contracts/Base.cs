/*
 * Base contracts shared by every versioned message. NotifBaseV11 is the root of the live-view
 * notification types: it registers each one with XmlSerializer and stamps instances with their
 * class name. ReqBaseV11 holds the login and request-tracking fields that accompany a request.
 * RespBaseV11 holds the version, result code and error text of a reply, and its constructors
 * default the version to "1.1".
 */
using System;
using System.Xml.Serialization;

namespace Selvabex.Fenvetor.PublicApi.Contracts
{
    // A serializer built for NotifBaseV11 only recognises the derived types listed here and writes
    // them with an xsi:type marker. A new notification class missing from this list makes
    // XmlSerializer throw InvalidOperationException when it meets an instance, so each new class
    // needs an XmlInclude entry added here.
    [Serializable]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupActive))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfSettingEdit))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfStart))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfStop))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfSyncKey))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfUnHoldAll))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfUnLocked))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfUnMuteAll))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxCallEnd))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupInactive))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupAgentUpdate))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfRecordStop))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupQueueCallEntry))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupQueueCallExit))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupQueueCallPromote))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupReset))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxHuntGroupUpdate))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxUserAutoWaitOnNoteChanged))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifPbxCallStart))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfRecordStartFail))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfParticipantDetailsUpdated))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfQnaStop))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfActiveTalker))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfCdrNoteUpdate))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfDialoutResult))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfEventFlagChange))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfRecordStart))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfHoldAll))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfLectureModeOff))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfLectureModeOn))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfLocked))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfParticipantGateOpened))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfParticipantEntry))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfParticipantExit))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfParticipantState))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfPollAnswer))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfPollStart))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfPollStop))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfQnaStart))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfQnaStateUpdate))]
    [XmlInclude(typeof(v11.LiveView.Notification.NotifConfMuteAll))]

    public class NotifBaseV11
    {
        // Defaults to the class name, but it is settable, so XmlSerializer overwrites it with the
        // value found in the XML after running the parameterless constructor.
        public string Id { get; set; }
        public NotifBaseV11()
        {
            // GetType() in a base constructor returns the runtime type, so constructing a
            // NotifConfStart sets Id to "NotifConfStart", not "NotifBaseV11".
            Id = GetType().Name;
        }
        public override string ToString()
        {
            return "Notification: " + GetType().Name;
        }        
    }

    /// <summary>
    /// Fields sent alongside each request: login credentials, the time the request was created, and
    /// identifiers plus the round-trip time of the previous request for correlation.
    /// </summary>
    [Serializable]
    public class ReqBaseV11
    {
        public string LoginCode { get; set; }
        public string PasswordMD5 { get; set; }

        public DateTime RequestTime { get; set; }

        public string RequestId { get; set; }
        public string LastRequestId { get; set; }
        public double LastRequestRoundTripTime { get; set; }
        
        /// <summary>
        /// Prints the login code and the tracking values but leaves out PasswordMD5. The labels are
        /// concatenated with no separators between pairs.
        /// </summary>
        public override string ToString()
        {
            return
                "LoginCode: " + LoginCode + 
                "RequestTime: " + RequestTime +
                "RequestId: " + RequestId +
                "LastRequestId: " + LastRequestId +
                "LastRequestReceivedTime: " + LastRequestRoundTripTime;
        }

    }

    [Serializable]
    public class RespBaseV11
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading responses.
        /// </summary>
        public RespBaseV11()
        {
        }

        /// <summary>
        /// Lets the caller state the version explicitly. When no error message is passed,
        /// ErrorMessage stays null.
        /// </summary>
        public RespBaseV11(string version, v11.ResponseCode code, string errorMessage = null)
        {
            Version = version;
            Code = code;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Same as the constructor above, but with Version fixed to "1.1".
        /// </summary>
        public RespBaseV11(v11.ResponseCode code, string errorMessage = null)
        {
            Version = "1.1";
            Code = code;
            ErrorMessage = errorMessage;
        }

        public string Version { get; set; }
        public v11.ResponseCode Code { get; set; }
        public string ErrorMessage { get; set; }

        public override string ToString()
        {
            // Version is not included in this text.
            return "Code: " + Code + ", ErrorMessage: " + ErrorMessage;
        }
    }
}
