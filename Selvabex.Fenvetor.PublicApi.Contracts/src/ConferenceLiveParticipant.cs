/*
 * Describes a participant currently connected to a running conference, adding call-level details
 * such as conference id, call id, caller and called phones, direction flag, audio settings and
 * status to the contact fields inherited from ConferenceParticipant.
 */
using System;
using System.Xml.Serialization;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public class ConferenceLiveParticipant : ConferenceParticipant
    {
        public string ConferenceId { get; set; }
        public string CallerPhone { get; set; }
        public string CalledPhone { get; set; }
        public string CallId { get; set; }
        public bool IsInbound { get; set; }
        public DateTime StartTime { get; set; }
        public string VirtualNumber { get; set; }
        public string VirtualNumberDescription { get; set; }
        public bool Mute { get; set; }
        public int MicVolume { get; set; }
        public int SpeakerVolume { get; set; }
        public ConferenceParticipantStatus Status { get; set; }

        public override string ToString()
        {
            // The live fields come first and the inherited text is appended last; the base string
            // starts with ", Id:", so it joins on as a continuation of this list.
            return "ConferenceId: " + ConferenceId + ", CallerPhone: " + CallerPhone +", CalledPhone: " + CalledPhone + ", CallId: " + CallId +
                ", IsInbound: " + IsInbound + ", StartTime: " + StartTime + ", VirtualNumber: " + VirtualNumber + ", VirtualNumberDescription: " + VirtualNumberDescription +
                ", Status: " + Status + base.ToString();
        }
    }
}
