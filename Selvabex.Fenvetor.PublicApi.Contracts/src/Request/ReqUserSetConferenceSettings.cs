using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
    /// <summary>
    /// Every conference has a set of user-changable settings that are existing settings in the conference template
    /// providing when the conference instance was first created.Call of this request function updates the existing
    /// conference template with changed setting as passed by SDK client
    /// Do note that all setting with the conference still can be dynamically changed later
    /// For eg all conferences created from this template will use new settings defined in the template the next time those
    /// conference occures.
    /// This function need basic minimum of authorization with to call it
    /// 1. ClientApiKey
    /// 2. UserId
    /// 3. EmailAddress
    /// 4. If PasswordMD5 is assigned then it also keeps in the call
    /// 5. One of UserConferenrce[x/y, where x can be from [1..5] and y can be from [1..50]
    /// </summary>
    [Serializable]
    public class ReqUserSetConferenceSettings : ReqBaseV11
    {
        /// <summary>
        /// Play a tone when user enters the conference
        /// </summary>
        public bool EnterTone { get; set; }

        /// <summary>
        /// Play a tone when user exits the conference
        /// </summary>
        public bool ExitTone { get; set; }

        /// <summary>
        /// Enable dialout prompt
        /// </summary>
        public bool Dialout { get; set; }

        /// <summary>
        /// Participants will wait for moderator to join before they have access to the conference
        /// This in essence is a network attribute, and does not depends on a flag
        /// However, the description of the network right says needs all authentication
        /// </summary>
        public bool WaitForModerator { get; set; }

        /// <summary>
        /// Close conference when moderator exits
        /// </summary>
        public bool CloseOnModeratorExit { get; set; }

        /// <summary>
        /// Whether to record the entire conference. It response to the boolean by automatically recording the conference
        /// when the conference begins using the Conference Recording feature
        /// </summary>
        public bool AutoRecord { get; set; }

        /// <summary>
        /// Whether to prompt users with Roll Call during the conference
        /// </summary>
        public bool RollCall { get; set; }

        /// <summary>
        /// Whether to prompt users with Roll Call, with the name of the participant when she enters the conference
        /// </summary>
        public bool RollCallNameOnEntry { get; set; }

        /// <summary>
        /// Whether to prompt users with Roll Call, with the name of the participant when she exits the conference
        /// </summary>
        public bool RollCallNameOnExit { get; set; }

        /// <summary>
        /// Prompts user when the Conference goes into the lecture mode
        /// </summary>
        public bool LectureMode { get; set; }

        /// <summary>
        /// MailSettings of the user
        /// </summary>
        public UserMailSettings MailSettings { get; set; }

        /// <summary>
        /// To initiate an audible count of online conference participants while joining the conference
        /// </summary>
        public bool PlayParticipantCountMessage { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; and so on
        /// </summary>
        public override string ToString()
        {
            // Prefixes the text from ReqBaseV11 and adds the setting fields. A null MailSettings
            // prints as "null" instead of throwing, and the flags print as True or False.
            return base.ToString()
                   + ", EnterTone: " + EnterTone
                   + ", ExitTone: " + ExitTone
                   + ", Dialout: " + Dialout
                   + ", WaitForModerator: " + WaitForModerator
                   + ", CloseOnModeratorExit: " + CloseOnModeratorExit
                   + ", AutoRecord: " + AutoRecord
                   + ", RollCall: " + RollCall
                   + ", LectureMode: " + LectureMode
                   + ", MailSettings: " + (MailSettings == null ? "null" : MailSettings.ToString())
                   + ", PlayParticipantCountMessage: " + PlayParticipantCountMessage;
        }
    }
}
