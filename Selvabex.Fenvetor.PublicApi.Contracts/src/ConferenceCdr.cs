using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    /// <summary>
    /// Marked Serializable so participant records can cross process or remoting boundaries; every
    /// public property is part of the wire contract, so renaming one breaks existing clients.
    /// </summary>
    [Serializable]
    public class ConferenceParticipant
    {
        public int Id { get; set; }
        public ConferenceParticipantType Type { get; set; }
        public string Name { get; set; }               // Optional
        public string Email { get; set; }              // Optional                         
        public string Organization { get; set; }       // Optional  
        public string EmployeeId { get; set; }         // Optional  
        public string Department { get; set; }         // Optional                
        public string Country { get; set; }            // Optional                         
        public string StateCounty { get; set; }        // Optional                            
        public string City { get; set; }               // Optional                             
        public string Address { get; set; }            // Optional  
        public string Phone { get; set; }              // Optional                            
        public string PhoneExtn { get; set; }          // Optional                        
        public string Fax { get; set; }                // Optional  
        public string Custom1 { get; set; }            // Optional  
        public string Custom2 { get; set; }            // Optional 
        public string DialOutNumber { get; set; }
        public string DialOutExtn { get; set; }
        /// <summary>
        /// Starts with a leading ", " so a derived class can append this text straight after its
        /// own fields, as ConferenceLiveParticipant does.
        /// </summary>
        public override string ToString()
        {
            return ", Id: " + Id + ", Type: " + Type + ", Name: " + Name + ", Email: " + Email +
                ", Organization: " + Organization + ", EmployeeId: " + EmployeeId + ", Department: " +
                Department + ", Country: " + Country + ", StateCounty: " + StateCounty + ", City: " + City +
                ", Address: " + Address + ", Phone: " + Phone + ", PhoneExtn: " + PhoneExtn + 
                ", Fax: " + Fax + ", Custom1: " + Custom1 + ", Custom2: " + Custom2 + 
                ", DialOutNumber: " + DialOutNumber + ", DialOutExtn: " + DialOutExtn;
        }
    }

    [Serializable]
    public class ConferenceContactGroup
    {
        public string Name { get; set; }
        public List<ConferenceParticipant> Contacts { get; set; }

        /// <summary>
        /// Null Contacts yields an empty contact list rather than an exception; a null element in
        /// Contacts would still throw.
        /// </summary>
        public override string ToString()
        {
            var contentStr = new System.Text.StringBuilder();
            if (Contacts != null)
            {
                foreach (var contact in Contacts)
                {
                    // Each contact is followed by "######" so contacts stay separable in a log
                    // line even though their own text is comma-delimited.
                    contentStr.Append(contact.ToString() + "######");
                }
            }
            // base.ToString() is object's, so this line starts with the type name; an empty or
            // null Name prints as "null".
            return base.ToString() + ", " + 
                (string.IsNullOrEmpty(Name) ? "null" : Name) + ", " + contentStr;
        }
    }

    /// <summary>
    /// Only one pattern's fields apply at a time: Pattern selects whether the Daily or Weekly group
    /// is read, and PatternEndType selects whether Occurences or EndDate ends the series.
    /// </summary>
    [Serializable]
    public class ConferenceRecurrenceInfo
    {

        // Common
        public RecurrencePatternEndType PatternEndType { get; set; }

        //An integer that represents the number of occurrences in the recurring series.
        public int Occurences { get; set; }
        
        //The date of the last occurrence of the recurring series.
        public DateTime EndDate { get; set; }


        //Specifies the recurrence pattern. 
        public RecurrencePattern Pattern { get; set; }

        // Recurrence Info Daily

        //An integer that indicates how many days there are between daily occurrences of the recurring series.
        public int DailyNthDay { get; set; }

        //A bool that indicates whether daily occurrences of the recurring series occur only on weekdays.
        public bool DailyEveryWeekday { get; set; }

        //A bool that indicates whether daily occurrences of the recurring series occur on all weekdays, including Saturday.
        public bool DailyIncludeSaturday { get; set; }

        // Recurrence Info Weekly

        //An integer that indicates how many weeks there are between weekly occurrences of the recurring series.
        public int WeeklyNthWeek { get; set; }

        //A bool that indicates whether weekly occurrences of the recurring series occur on Sunday.
        public bool WeeklySunday { get; set; }

        //A bool that indicates whether weekly occurrences of the recurring series occur on Monday.
        public bool WeeklyMonday { get; set; }

        // A bool that indicates whether weekly occurrences of the recurring series occur on Tuesday.
        public bool WeeklyTuesday { get; set; }

        // A bool that indicates whether weekly occurrences of the recurring series occur on Wednesday.
        public bool WeeklyWednesday { get; set; }

        // A bool that indicates whether weekly occurrences of the recurring series occur on Thursday.
        public bool WeeklyThursday { get; set; }

        // A bool that indicates whether weekly occurrences of the recurring series occur on Friday.
        public bool WeeklyFriday { get; set; }

        // A bool that indicates whether weekly occurrences of the recurring series occur on Saturday.
        public bool WeeklySaturday { get; set; }

        /// <summary>
        /// PatternEndType, Occurences and EndDate are not in this text, so two series differing
        /// only in how they end log identically.
        /// </summary>
        public override string ToString()
        {
            return "Pattern = " + Pattern + 
                ", DailyNthDay = " + DailyNthDay + 
                ", DailyEveryWeekday = " + DailyEveryWeekday +
                ", DailyIncludeSaturday = " + DailyIncludeSaturday +
                ", WeeklyNthWeek = " + WeeklyNthWeek +
                ", WeeklySunday = " + WeeklySunday +
                ", WeeklyMonday = " + WeeklyMonday +
                ", WeeklyTuesday = " + WeeklyTuesday +
                ", WeeklyWednesday = " + WeeklyWednesday +
                ", WeeklyThursday = " + WeeklyThursday +
                ", WeeklyFriday = " + WeeklyFriday +
                ", WeeklySaturday = " + WeeklySaturday;
        }
    }

    [Serializable]
    public class PollAnswer
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public int Option { get; set; }

        /// <summary>
        /// Option is an int rather than the option text; it refers to an entry in the owning
        /// PollCdr.Options list.
        /// </summary>
        public override string ToString()
        {
            return "Phone = " + Phone + ", Name: " + Name + ", Custom1: " + Custom1 + ", Custom2: " + Custom2 + ", Option = " + Option;
        }
    }

    [Serializable]
    public class PollCdr
    {
        public string Id { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Question { get; set; }
        public List<string> Options { get; set; }
        public List<PollAnswer> Answers { get; set; }

        /// <summary>
        /// Null lists print as "NULL" while empty lists print nothing, so the two cases stay
        /// distinguishable in logs.
        /// </summary>
        public override string ToString()
        {
            // string.Join over Answers calls each PollAnswer.ToString, so answers appear inline
            // separated by commas.
            return ", Id = " + Id + ", StartTime = " + StartTime + ", EndTime = " + 
                EndTime + ", Question = " + Question + ", Options = " + 
                (Options == null ? "NULL" : string.Join(",", Options)) + ", Answers = " +
                (Answers == null ? "NULL" : string.Join(",", Answers));
        }
    }

    [Serializable]
    public class PollAnswerInfo
    {
        public string CallId { get; set; }
        public int Option { get; set; }

        public override string ToString()
        {
            return "CallId = " + CallId + ", Option = " + Option;
        }
    }

    [Serializable]
    public class PollInfo
    {
        public string PollId { get; set; }
        public string Question { get; set; }
        public List<string> Options { get; set; }
        public List<PollAnswerInfo> Answers { get; set; }

        /// <summary>
        /// A null Options or Answers list gives an empty section; each item keeps a trailing ", ",
        /// so for two options "a" and "b" the output is "a, b, ".
        /// </summary>
        public override string ToString()
        {
            var opsStr = "";
            if (Options != null)
            {
                foreach (var op in Options)
                {
                    opsStr = opsStr + op + ", ";
                }
            }
            var answerStr = "";
            if (Answers != null)
            {
                foreach (var ans in Answers)
                {
                    // A null entry in Answers throws here, unlike ConferenceDtmfProfile, which
                    // skips null bindings.
                    answerStr = answerStr + ans.ToString() + ", ";
                }
            }
            // PollId is not written out, only the question, options and answers.
            return ", Question = " + Question + ", Options = " + opsStr + ", Answers = " + answerStr;
        }
    }

    [Serializable]
    public class QnAHandRaise
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        /// <summary>
        /// AnswerTime is a non-nullable DateTime, so a hand raise that was never answered can only
        /// be shown by a sentinel such as DateTime.MinValue.
        /// </summary>
        public DateTime HandRaiseTime { get; set; }
        public DateTime AnswerTime { get; set; }

        public override string ToString()
        {
            return "Phone: " + Phone + ", Name: " + Name + ", Custom1: " + Custom1 + ", Custom2: " +
                 Custom2 + ", HandRaiseTime: " + HandRaiseTime + ", AnswerTime: " + AnswerTime;
        }
    }

    [Serializable]
    public class QnACdr
    {
        public string Id { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public List<QnAHandRaise> QnaHandRaises { get; set; }

        /// <summary>
        /// Null QnaHandRaises prints "NULL"; each hand raise is joined with commas through its own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return ", Id = " + Id + ", StartTime = " + StartTime + ", EndTime = " + EndTime + ", QnaHandRaises = " + (QnaHandRaises == null ? "NULL" : string.Join(",", QnaHandRaises));
        }
    }

    [Serializable]
    public class ConferenceRecordingCdr
    {
        public string Id { get; set; }
        public string ConferenceName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// ConferenceName is left out of this text.
        /// </summary>
        public override string ToString()
        {
            return ", Id = " + Id + ", StartTime = " + StartTime + ", EndTime = " + EndTime;
        }
    }

    [Serializable]
    public class ParticipantCdr
    {
        public string Id { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }
        public CallDirection Direction { get; set; }
        public ConferenceParticipantType Type { get; set; }
        public DateTime JoinTime { get; set; }
        public DateTime DisconnectionTime { get; set; }

        public override string ToString()
        {
            return ", Id = " + Id + ", Phone = " + Phone + ", Name = " + Name + ", Direction = " + Direction +
                ", Type = " + Type + ", JoinTime = " + JoinTime + ", DisconnectionTime = " + DisconnectionTime;
        }
    }

    /// <summary>
    /// Aggregates a full conference record; every nested list may be null and ToString guards each
    /// one separately.
    /// </summary>
    [Serializable]
    public class ConferenceCdr
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ConfirmationCode is deliberately absent from ToString, so it never reaches the log text.
        /// </summary>
        public string ConfirmationCode { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime ClosingTime { get; set; }
        public ConferenceRoomType RoomType { get; set; }
        public List<ParticipantCdr> Participants { get; set; }
        public List<PollCdr> Polls { get; set; }
        public List<QnACdr> QnAs { get; set; }
        public List<ConferenceRecordingCdr> Recordings { get; set; }

        public override string ToString()
        {
            return ", Id = " + Id + ", Name = " + Name + ", StartTime = " + StartTime + ", ClosingTime = " + ClosingTime +
                ", RoomType = " + RoomType + ", Participants = " + (Participants == null ? "NULL" : string.Join(",", Participants)) +
                ", Polls = " + (Polls == null ? "NULL" : string.Join(",", Polls)) + ", QnAs = " + (QnAs == null ? "NULL" : string.Join(",", QnAs)) +
                ", Recordings = " + (Recordings == null ? "NULL" : string.Join(",", Recordings));
        }
    }
}
