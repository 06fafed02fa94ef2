/*
 * Turns a PBX call record from the public API contract into a local entity. The constructor copies
 * the identifiers, times and flags, and then works out one CallType from the direction and the
 * call flags. The number kept for a transfer or forward follows from that type.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared
{
    public class EnPbxCallCdr
    {

        public string Id { get; set; }

        public string Phone { get; set; }

        public bool External { get; set; }

        public bool Answered { get; set; }

        public DateTime AnsweredTime { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public CallType Type { get; set; }

        public string TransferedORForwardedNumber { get; set; }

        public EnPbxCallCdr(PbxCallCdr callCdr)
        {
            Id = callCdr.Id;
            Phone = callCdr.Phone;
            External = callCdr.External;
            AnsweredTime = callCdr.AnsweredTime;
            StartTime = callCdr.StartTime;
            EndTime = callCdr.EndTime;
            Answered = callCdr.Answered;
            // The checks run in order: outbound, then forwarded, then answered, and anything left
            // is Missed. An outbound call that was forwarded is Outgoing. An inbound answered call
            // that is both transferred and sent to voicemail is Transfered, because transfer is
            // checked first.
            if (callCdr.Direction == CallDirection.Outbound)
                Type = CallType.Outgoing;
            else if (callCdr.Forwarded)
            {
                if(callCdr.Answered)
                    Type = CallType.Forwarded;
                else
                    Type = CallType.Forwarded;
            }
            else if (callCdr.Answered)
            {
                if (callCdr.Transfered)
                    Type = CallType.Transfered;
                else if (callCdr.ToVoiceMail)
                    Type = CallType.Voicemail;
                else
                    Type = CallType.Incoming;
            }
            else
                Type = CallType.Missed;

            // Only a Forwarded call keeps ForwardToNumber. Every other type, including Outgoing
            // and Missed, takes TransferToNumber.
            if (Type == CallType.Forwarded)
                TransferedORForwardedNumber = callCdr.ForwardToNumber;
            else
                TransferedORForwardedNumber = callCdr.TransferToNumber;

        }
    }
}
