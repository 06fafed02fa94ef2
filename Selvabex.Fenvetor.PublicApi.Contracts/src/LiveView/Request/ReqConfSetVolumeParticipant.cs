using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    ///  var request = new Request.ReqConfSetVolumeParticipant();
    ///  request.CallId = _callId;
    ///  request.RegistrationId = _registerationId;
    ///  Request.MicVolume = _micvolune;
    ///  Request.SpeakerVolume = _speakvolume
    /// </summary>
    [Serializable]
    public class ReqConfSetVolumeParticipant : ReqLiveView
    {
        public string CallId { get; set; }

        /// <summary>
        /// Microphone level as a plain int. No range is checked here.
        /// </summary>
        public int MicVolume { get; set; }

        /// <summary>
        /// Speaker level as a plain int. No range is checked here.
        /// </summary>
        public int SpeakerVolume { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // Both volumes print before CallId.
            return base.ToString() + ", MicVolume: " + MicVolume + ", SpeakerVolume: " + SpeakerVolume + ", CallId: " + CallId;
        }

    }
}
