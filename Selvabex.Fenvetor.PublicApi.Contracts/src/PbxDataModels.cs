/*
 * Data contracts for PBX reporting and configuration: call, recording and voicemail CDRs, a user's
 * SIP registration details, ACD queues, extensions, and working-hours schedules. PbxWorkTiming
 * composes per-day DayWorkTiming entries, WorkTimingException ranges and a PbxCallActionStrategy.
 * Each type overrides ToString to build one-line log text; several start with ", " so they read as
 * a continuation after a caller's prefix, and the markers for null lists differ between types
 * ("NIL", "Null"), which matters for anything that parses these logs.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    /// <summary>
    /// One PBX call record; each bool flag pairs with the value beside it, such as Forwarded with
    /// ForwardToNumber and Answered with AnsweredTime.
    /// </summary>
    [Serializable]
    public class PbxCallCdr
    {
        public string Id { get; set; }
        public CallDirection Direction { get; set; }
        public bool External { get; set; }
        public string Phone { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool Forwarded { get; set; }
        public string ForwardToNumber { get; set; }
        public bool ToVoiceMail { get; set; }
        public bool Answered { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unanswered call still carries a value here,
        /// DateTime.MinValue unless something was assigned; check Answered before reading it.
        /// </summary>
        public DateTime AnsweredTime { get; set; }
        public bool Transfered { get; set; }
        public string TransferToNumber { get; set; }
        public override string ToString()
        {
            return ", Id = " + Id + ", External = " + External + ", Phone = " + Phone + ", StartTime = " + StartTime + ", EndTime = " + EndTime + ", Forwarded = " + Forwarded + ", ForwardToNumber = " + ForwardToNumber + ", ToVoiceMail = " + ToVoiceMail + ", Answered = " + Answered + ", AnsweredTime = " + AnsweredTime + ", Transfered = " + Transfered + ", TransferToNumber = " + TransferToNumber;

        }
    }

    [Serializable]
    public class PbxCallRecordingCdr
    {
        public string Id { get; set; }
        public CallDirection Direction { get; set; }
        public string Phone { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public override string ToString()
        {
            return ", Id = " + Id + ", Phone = " + Phone + ", StartTime = " + StartTime + ", EndTime = " + EndTime;
        }
    }

    [Serializable]
    public class PbxVoiceMailCdr
    {
        public string Id { get; set; }
        public string Phone { get; set; }
        public DateTime StartTime { get; set; }

        public override string ToString()
        {
            return ", Id = " + Id + ", Phone = " + Phone + ", StartTime = " + StartTime;
        }
    }

    /// <summary>
    /// SIP registration and presence details for one user's extension, including the SIP password,
    /// which ToString masks.
    /// </summary>
    [Serializable]
    public class UserSipDetail
    {
        public string Name { get; set; }
        public string Extension { get; set; }
        public string Password { get; set; }
        
        public bool Online { get; set; }
        public DateTime OnlineTime { get; set; }
        public bool Busy { get; set; }

        public string Domain { get; set; }

        public string RegistrationDetail { get; set; }

        /// <summary>
        /// Either list may be null; ToString writes "NIL" for a null list and otherwise joins the
        /// entries with commas.
        /// </summary>
        public List<string> InwardAccessNumbers { get; set; }
        public List<string> AccountDomains { get; set; }
        public PbxExtensionStatus Status { get; set; }
        public override string ToString()
        {
            // The password is replaced by six asterisks when non-empty, while a null or empty
            // value passes through unchanged.
            return ", Name = " + Name + ", Password = " + (string.IsNullOrEmpty(Password) ? Password : "******") + ", Extension = " + Extension + 
                ", Online = " + Online + ", OnlineTime = " + OnlineTime + ", Busy = " + Busy +
                ", RegistrationDetail = " + RegistrationDetail + 
                ", InwardAccessNumbers = " + (InwardAccessNumbers == null ? "NIL" : string.Join(",", InwardAccessNumbers)) +
                ", AccountDomains = " + (AccountDomains == null ? "NIL" : string.Join(",", AccountDomains));
        }
    }

    /// <summary>
    /// An automatic call distribution queue: identity, whether agents must log in, online state and
    /// its distribution strategy.
    /// </summary>
    [Serializable]
    public class ACD
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool AgentLoginRequired { get; set; }

        public bool Online { get; set; }
        public DateTime OnlineTime { get; set; }

        public string AcdCode { get; set; }

        public AcdCallDistributionStrategy CallDistributionStrategy { get; set; }
        public override string ToString()
        {
            return ", Id = " + Id + ", Name = " + Name + ", AgentLoginRequired = " + AgentLoginRequired +
                ", Online = " + Online + ", AcdCode = " + AcdCode + ", CallDistributionStrategy = " + CallDistributionStrategy +
                ", OnlineTime = " + OnlineTime;
        }
    }

    /// <summary>
    /// A PBX extension with its owning account, type, presence flags and the inward numbers tied to
    /// it.
    /// </summary>
    [Serializable]
    public class PbxExtension
    {
        public string Id { get; set; }
        public string AccountId { get; set; }
        public string Name { get; set; }
        public PbxExtensionType Type { get; set; }

        public string Extension { get; set; }

        public bool Online { get; set; }

        public DateTime OnlineTime { get; set; }

        public bool Busy { get; set; }

        public List<string> InwardNumbers { get; set; }

        public bool AlwaysAvailable { get; set; }

        public PbxExtensionStatus Status { get; set; }

        public override string ToString()
        {
            // A null InwardNumbers prints as "Null", and a non-empty list is comma-joined.
            return "Id: " + Id + ", Name: " + Name + ", Type: " + Type.ToString() + ", Extension: " + Extension
                + ", Online: " + Online.ToString() + ", OnlineTime: " + OnlineTime.ToString()
                + ", Busy: " + Busy.ToString()
                + ", InwardNumbers: " + (InwardNumbers == null ? "Null" : string.Join(",", InwardNumbers))
                + ", AlwaysAvailable: " + AlwaysAvailable.ToString() + ", Status: " + Status;
        }
    }

    /// <summary>
    /// Working-hours schedule: TimeZoneId names the zone for the timings, WorkTimings holds per-day
    /// hours, WorkTimingExceptions holds one-off ranges, and OddHourAction holds a
    /// PbxCallActionStrategy.
    /// </summary>
    [Serializable]
    public class PbxWorkTiming
    {
        public string TimeZoneId { get; set; }
        public List<DayWorkTiming> WorkTimings { get; set; }
        public List<WorkTimingException> WorkTimingExceptions { get; set; }
        public PbxCallActionStrategy OddHourAction { get; set; }
        public override string ToString()
        {
            // Both strings start empty, so a null or empty list contributes nothing after its
            // label.
            var workTimingStr = "";
            var workTimingExceptionStr = "";
            if (WorkTimings != null)
            {
                foreach (var workTiming in WorkTimings)
                {
                    // Each entry is prefixed with a space and its type label rather than a comma,
                    // e.g. two days give " DayWorkTiming: ... DayWorkTiming: ...".
                    workTimingStr = workTimingStr + " DayWorkTiming: " + workTiming.ToString();
                }
            }
            if (WorkTimingExceptions != null)
            {
                foreach (var workTimingException in WorkTimingExceptions)
                {
                    workTimingExceptionStr = workTimingExceptionStr + " WorkTimingException: " + workTimingException.ToString();
                }
            }
            return "TimeZoneId: " + TimeZoneId + ", WorkTimings: " + workTimingStr + ", WorkTimingExceptions: " + workTimingExceptionStr;
        }

    }

    /// <summary>
    /// Hours for one day of the week; StartTs and EndTTs are full DateTime values, and nothing here
    /// checks that StartTs precedes EndTTs.
    /// </summary>
    [Serializable]
    public class DayWorkTiming
    {
        public DayOfWeek DayOfWeek { get; set; }
        public DateTime StartTs { get; set; }
        public DateTime EndTTs { get; set; }
        public override string ToString()
        {
            return "DayOfWeek: " + DayOfWeek.ToString() + ", StartTs: " + StartTs.ToString() + ", EndTTs: " + EndTTs.ToString();
        }
    }

    /// <summary>
    /// A time range with a free-text Comment, held in PbxWorkTiming.WorkTimingExceptions.
    /// </summary>
    [Serializable]
    public class WorkTimingException
    {
        public DateTime StartTs { get; set; }
        public DateTime EndTTs { get; set; }
        public string Comment { get; set; }
        public override string ToString()
        {
            return "StartTs: " + StartTs.ToString() + ", EndTTs: " + EndTTs.ToString() + ", Comment: " + Comment;
        }
    }

    /// <summary>
    /// Pairs a PbxCallAction with a media file name, which ToString prints as empty when null.
    /// </summary>
    [Serializable]
    public class PbxCallActionStrategy
    {
        public PbxCallAction Action { get; set; }
        public string MessageMediaFileName { get; set; }
        public override string ToString()
        {
            return "Action: " + Action.ToString() + ", MessageMediaFileName: " + MessageMediaFileName;
        }
    }
}
