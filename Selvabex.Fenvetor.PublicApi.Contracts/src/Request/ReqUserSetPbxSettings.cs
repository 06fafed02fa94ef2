using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
    /// <summary>
    /// UserId, EmailAddress are essential keysthat are sent with every user based public
    /// request the SDK makes. PasswordMD5 is optional but when assigned to a non empty string
    /// (eg something like this 5f4dcc3b5aa765d61d8327deb882cf99), then it overrides the EmailAddress
    /// based authentication and credential checking by using the User's account password as provided
    /// in this field, further, if the PasswordMD5 is null then the EmailAddress based vefification is
    /// almost certainly applied.
    /// Please  create an instance of the class following the 4 object assignment rule as mentioned here.
    /// After creating an instance assign all necessary get/set parameter of the class
    /// Sample code
    /// --- Variables ------- 
    ///     private int _userId = 10005;
    ///     private string _clientApiKey = "YOUR CLIENT API KEY HERE";
    ///     private string _emailAddress = "YOUR USER ACCOUNT EMAIL ADDRESS HERE";
    ///     private string _passwordMd5 = "USER VALID MD5";
    ///     
    /// --- Program Code ------
    ///     Request.ReqUserSetPbxSettings reqUserSetCallSettings = new Request.ReqUserSetPbxSettings();
    ///     // set all user mandatory credentials in the instance
    ///     reqUserSetCallSettings.UserId =_userId;
    ///     reqUserSetCallSettings.ClientApiKey = _clientApiKey;
    ///     reqUserSetCallSettings.EmailAddress = _emailAddress;
    ///     reqUserSetCallSettings.PasswordMD5 = _passwordMd5;
    ///     
    /// --- Mandatory Attributes Required ----
    /// 1. RecordAllInternalCalls  // true , false       
    /// 2. RecordAllExternalCalls  // true, false      
    /// 3. CallForwardingEnabled   // true, false     
    /// 4. CallForwardToExtension  // true, false     
    /// 5. CallForwardToPhoneNumber // valid public number to which all pbx calls maybe forwarded
    /// 6. VoiceMailEmailEnabled // true, false
    /// 7. RecordingEmailEnabled // true, false 
    /// 8. CustomVoiceMailMessageEnabled // true, false  ( when set to true it uses the uploaded .wav file)
    /// 9. CustomVoiceMailMedia // mandatory to assign a valid .wav file in the byte format to this attribute
    /// 10. CustomVoiceMailMessageFileName // mandatory to assign a valid filename with extension
    ///         
    /// </summary>
    [Serializable]
    public class ReqUserSetPbxSettings : ReqBaseV11
    {
        /// <summary>
        /// Gets or sets the flag for recording all internal calls. Set to true if all internal calls are to be recorded. Default value is false
        /// </summary>
        public bool RecordAllInternalCalls { get; set; }

        /// <summary>
        /// Gets or sets the flag for recording all external calls. Set to true if all external calls are to be recorded. Default value is false
        /// </summary>
        public bool RecordAllExternalCalls { get; set; }

        /// <summary>
        /// Enable or disable forwarding of calls. Set to true to enable forwarding of calls otherwise false
        /// </summary>
        public bool CallForwardingEnabled { get; set; }

        /// <summary>
        /// Whether to forward to extension or external destination. Set to true to forwrd to extensions otherwise false         
        /// </summary>
        public bool CallForwardToExtension { get; set; }

        /// <summary>
        /// Destination number to which calls are to forwarded if CallForwardToExtension is set to false
        /// </summary>
        public string CallForwardToPhoneNumber { get; set; }

        /// <summary>
        /// Whether to email voice mail. Set to true to email the voice mail otherwise false
        /// </summary>
        public bool VoiceMailEmailEnabled { get; set; }

        /// <summary>
        /// Whether to email call recording. Set to true to email the call recording otherwise false
        /// </summary>
        public bool RecordingEmailEnabled { get; set; }

        /// <summary>
        /// Whether to allow custom personal greeting message setting. Set to true to allow custom personal greeting message settings otherwise false
        /// </summary>
        public bool CustomVoiceMailMessageEnabled { get; set; }

        /// <summary>
        /// File name of the file containing the persanal greeting message
        /// </summary>
        public string CustomVoiceMailMessageFileName { get; set; }

        /// <summary>
        /// Gets or sets the custom voice mail media.
        /// </summary>
        /// <value>
        /// The custom voice mail media.
        /// </value>
        public byte[] CustomVoiceMailMedia { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; and so on
        /// </summary>
        public override string ToString()
        {
            // Null strings join in as empty text. CustomVoiceMailMedia is not written out, so the
            // text length does not depend on the size of the greeting file.
            return base.ToString()
                   + ", RecordAllInternalCalls = " + RecordAllInternalCalls
                   + ", RecordAllExternalCalls = " + RecordAllExternalCalls
                   + ", CallForwardingEnable = " + CallForwardingEnabled
                   + ", CallForwardToExtension = " + CallForwardToExtension
                   + ", CallForwardToPhoneNumber = " + CallForwardToPhoneNumber
                   + ", VoiceMailEmailEnabled = " + VoiceMailEmailEnabled
                   + ", RecordingEmailEnabled = " + RecordingEmailEnabled
                   + ", CustomVoiceMailMessageEnabled = " + CustomVoiceMailMessageEnabled
                   + ", CustomVoiceMailMessageFileName = " + CustomVoiceMailMessageFileName;
        }
    }
}
