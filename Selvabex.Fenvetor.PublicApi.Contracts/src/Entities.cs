/*
 * Plain serializable data classes describing users, conferences, their schedules, dial-in numbers,
 * invitees, live conference state and auto dial-out options. None of them has a constructor, so
 * every reference member, including nested settings and lists, starts as null, and every bool and
 * number starts at false or zero until a caller or a deserializer sets it. The only behaviour is
 * the ToString overrides. They build one-line diagnostic text by concatenating labelled values.
 * Nested objects and list entries are rendered through their own ToString, and many null members
 * are shown as the word "null".
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    /// <summary>
    /// Flat record of a user's identity, contact details, locale and feature permissions. Every
    /// member is a public read/write property, which is what XmlSerializer needs to write and read
    /// it, and the [Serializable] attribute lets BinaryFormatter handle it too.
    /// </summary>
    [Serializable]
    public class User 
    {
        public string Id { get; set; }
        public string AccountId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public UserRole Role { get; set; }

        public string Address { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }

        public string Phone { get; set; }
        public string PhoneExtn { get; set; }
        public string Fax { get; set; }
        public string EmployeeId { get; set; }
        public string CostCenter { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public string Custom3 { get; set; }

        public string TimeZone { get; set; }
        /// <summary>
        /// An int rather than a nullable value, so a missing value reads back as 0 and cannot be
        /// told apart from an explicit 0.
        /// </summary>
        public int TimeZoneOffset { get; set; }
        public string Language { get; set; }
        
        /// <summary>
        /// Permission flags are independent bools, and nothing here enforces combinations between
        /// them, so each default is false.
        /// </summary>
        public bool ConferencingAllowed { get; set; }
        public bool ConferencingRecordingDisallowed { get; set; }
        public bool ReservationLessConferencingAllowed { get; set; }
        public bool ReservedConferencingAllowed { get; set; }

        public bool PbxAllowed { get; set; }
        public string PbxPhoneExtension { get; set; }
    }

    /// <summary>
    /// Switches for conference behaviour. The same instance type is used both for a conference's
    /// stored settings and for a live conference snapshot.
    /// </summary>
    [Serializable]
    public class ConferenceSettings
    {
        public bool EnterTone { get; set; }
        public bool ExitTone { get; set; }
        public bool Dialout { get; set; }
        public bool WaitForModerator { get; set; }
        public bool ParticipantGate { get; set; }
        public bool CloseOnModeratorExit { get; set; }
        public bool AutoRecord { get; set; }
        public bool RollCall { get; set; }
        public bool RollCallNameOnEntry { get; set; }
        public bool RollCallNameOnExit { get; set; }
        public bool LectureMode { get; set; }
        public bool PlayParticipantCount { get; set; }
        public bool AllowDialledInConfUserOnly { get; set; }

        /// <summary>
        /// Every pair, including the first, is prefixed with ", ", so the text begins with a
        /// separator, for example ", EnterTone = False, ExitTone = True, ...". Conference.ToString
        /// appends this text directly after "Settings = ".
        /// </summary>
        public override string ToString()
        {
            return
                ", EnterTone = " + EnterTone.ToString() +
                ", ExitTone = " + ExitTone.ToString() +
                ", Dialout = " + Dialout.ToString() +
                ", WaitForModerator = " + WaitForModerator.ToString() +
                ", ParticipantGate = " + ParticipantGate.ToString() +
                ", CloseOnModeratorExit = " + CloseOnModeratorExit.ToString() +
                ", AutoRecord = " + AutoRecord.ToString() +
                ", RollCall = " + RollCall.ToString() +
                ", RollCallNameOnEntry = " + RollCallNameOnEntry.ToString() +
                ", RollCallNameOnExit = " + RollCallNameOnExit.ToString() +
                ", LectureMode = " + LectureMode.ToString() +
                ", PlayParticipantCount = " + PlayParticipantCount.ToString();
        }
    }

    /// <summary>
    /// Top-level conference record that ties together room type, entry type, recurrence, schedules,
    /// PINs, settings, mail and dial-out options, participants and numbers. All of these nested
    /// references may be null.
    /// </summary>
    [Serializable]
    public class Conference
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string AccountId { get; set; }
        public string Name { get; set; }
        public string ConfirmationCode { get; set; }
        public ConferenceRoomType RoomType { get; set; }
        public ConferenceEntryType EntryType { get; set; }
        public bool Recurring { get; set; }
        public ConferenceRecurrenceInfo RecurrenceInfo { get; set; }
        public string RecurrenceString { get; set; }
        public List<ConferenceSchedule> Schedules { get; set; }

        public DateTime StartTime { get; set; }
        public Int32 Duration { get; set; }
        public Int32 RoomSize { get; set; }
        public string ModeratorPin { get; set; }
        public string ParticipantPin { get; set; }

        public ConferenceSettings Settings { get; set; }
        public ConferenceMailSettings AutoMailSettings { get; set; }
        public ConferenceAutoDialoutSettings AutoDialoutSettings { get; set; }
        public List<ConferenceParticipant> Participants { get; set; }
        public ConferenceNumberList NumberList { get; set; }
        public List<ConferenceNumber> DefaultNumbers { get; set; }
        public ConferenceDtmfProfile ParticipantDtmfProfile { get; set; }
        public ConferenceDtmfProfile ModratorDtmfProfile { get; set; }

        /// <summary>
        /// Builds a single line by visiting the nested objects one by one. Null nested objects
        /// print as "null", while null string fields print as nothing.
        /// </summary>
        public override string ToString()
        {   
            string p = "";
            // A null list leaves p empty and null entries are skipped. The participants' texts are
            // joined with no separator between them, so two participants render back to back.
            if (Participants != null)
            {
                foreach (ConferenceParticipant participant in Participants)
                {
                    if (participant != null)                    
                        p += participant.ToString();
                }
            }

                
            // C# string concatenation treats a null string as empty. With Id null and AccountId
            // "A1", the text starts "Id = , Account = A1", with no exception thrown.
            return
                "Id = " + Id +
                ", Account = " + AccountId +
                ", User = " + UserId +
                ", Name = " + Name +
                ", WeeklyMonday = " + RoomType.ToString() +
                ", EntryType = " + EntryType.ToString() +
                ", Recurring = " + Recurring.ToString() +
                ", RecurrenceInfo = " + (RecurrenceInfo == null ? "null" : RecurrenceInfo.ToString()) +
                ", ConfirmationCode = " + ConfirmationCode +
                ", StartTime = " + StartTime.ToString() +
                ", Duration = " + Duration.ToString() +
                ", RoomSize = " + RoomSize.ToString() +
                ", MPIN = " + ModeratorPin + 
                ", PPIN = " + ParticipantPin + 
                ", Settings = " + (Settings == null ? "null" : Settings.ToString()) +
                ", AutoMailSettings = " + (AutoMailSettings == null ? "null" : AutoMailSettings.ToString()) +
                ", AutoDialoutSettings = " + (AutoDialoutSettings == null ? "null" : AutoDialoutSettings.ToString()) +
                ", Participants = " + p +
                ", NumberList: " + (NumberList == null ? "null" : NumberList.ToString()) +
                ", ParticipantProfile: " + (ParticipantDtmfProfile == null ? "null" : ParticipantDtmfProfile.ToString()) + 
                ", ModratorProfile: " + (ModratorDtmfProfile == null ? "null" : ModratorDtmfProfile.ToString()); 
        }
    }

    /// <summary>
    /// Snapshot of a running conference: timing, PINs, record, lock, lecture, poll and Q&amp;A
    /// state, participant identifiers and bulk mute or hold flags. TotalParticipants is a separate
    /// field from Participants, and ToString counts the list rather than reading that field.
    /// </summary>
    [Serializable]
    public class ConferenceLiveDetail
    {
        public string ConferenceId { get; set; }
        public string ScheduleId { get; set; }
        public string Name { get; set; }
        public string ConfirmationCode { get; set; }
        public ConferenceEntryType EntryType { get; set; }
        public DateTime ScheduledStartTs { get; set; }
        public DateTime StartTime { get; set; }
        public Int32 Duration { get; set; }
        public Int32 RoomSize { get; set; }
        public string MPIN { get; set; }
        public string PPIN { get; set; }

        public bool Record { get; set; }
        public bool Locked { get; set; }
        public bool ModeratorExists { get; set; }
        public bool LectureMode { get; set; }
        public bool Poll { get; set; }
        public PollInfo PollInfo { get; set; }
        public bool Qna { get; set; }
        public string QnaCurrentCall { get; set; }
        public List<string> QnaHandRaises { get; set; }
        public List<string> Participants { get; set; }
        public int TotalParticipants { get; set; }
        public ConferenceSettings Settings { get; set; }
        public bool MuteAll { get; set; }
        public bool HoldAll { get; set; }
        public bool Event { get; set; }
        public string Notes { get; set; }

        public override string ToString()
        {
            // Each hand-raise entry is followed by ", ", so the result keeps a trailing separator.
            // For example, ["a", "b"] becomes "a, b, ". A null list gives an empty string.
            string qnaRaises = "";
            if (QnaHandRaises != null)
            {
                foreach (string i in QnaHandRaises)
                {
                    qnaRaises += i + ", ";
                }
            }

            // Same joining as for the hand raises. A null list later also makes ParticipantCount
            // print "0" instead of throwing on Count.
            string p = "";
            if (Participants != null)
            {
                foreach (string ii in Participants)
                {
                    p += ii + ", ";
                }
            }
            // Name, ConfirmationCode and the PINs print an explicit "null". QnaCurrentCall and
            // Notes are concatenated directly, so a null value prints as empty text.
            return
                "Id = " + ConferenceId +
                ", Name = " + (Name == null ? "null" : Name) +
                ", ConfirmationCode = " + (ConfirmationCode == null ? "null" : ConfirmationCode) +
                ", Type = " + EntryType.ToString() +
                ", StartTs = " + StartTime.ToString() +
                ", MPIN = " + (MPIN == null ? "null" : MPIN) +
                ", PPIN = " + (PPIN == null ? "null" : PPIN) +
                ", OPIN = " + (PPIN == null ? "null" : PPIN) +
                ", Record = " + Record.ToString() +
                ", Locked = " + Locked.ToString() +
                ", ModeratorExists = " + ModeratorExists.ToString() +
                ", LectureMode = " + LectureMode.ToString() +
                ", Poll = " + Poll.ToString() +
                ", ParticipantCount = " + (Participants == null ? "0" : Participants.Count.ToString()) +
                ", Qna = " + Qna.ToString() +
                ", QnaCurrentCall = " + QnaCurrentCall +
                ", QnaHandRaises = " + qnaRaises +
                ", Participants = " + p +
                ", MuteAll = " + MuteAll.ToString() +
                ", HoldAll = " + HoldAll.ToString() +
                ", ConfCdrNote = " + Notes;
        }
    }

    /// <summary>
    /// Named group of conference numbers. ToString prints only Id and Name, leaving out Attended
    /// and the Numbers list.
    /// </summary>
    [Serializable]
    public class ConferenceNumberList
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Attended { get; set; }
        public List<ConferenceNumber> Numbers { get; set; }
        public override string ToString()
        {
            return "Id = " + Id + ", Name = " + Name;
        }
    }

    /// <summary>
    /// Single dial-in number tied to a conference. Type is an enum, so concatenation prints the
    /// member name, or the raw number for a value with no defined name.
    /// </summary>
    [Serializable]
    public class ConferenceNumber
    {
        public string Id { get; set; }
        public ConferenceNumberType Type { get; set; }
        public string ConferenceId { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
        public override string ToString()
        {
            return "Id = " + Id +
            ", Type = " + Type.ToString() +
            ", Conference = " + ConferenceId +
            ", Number = " + Number +
            ", Description = " + Description;
        }
    }

    /// <summary>
    /// One occurrence of a conference, with its own start time, duration and list of participants.
    /// </summary>
    [Serializable]
    public class ConferenceSchedule
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public Int32 Duration { get; set; }
        public List<ConferenceParticipant> Users { get; set; }

        public override string ToString()
        {
            // Participants are joined without separators and null entries are skipped, the same
            // way as in Conference.ToString.
            string h = "";
            if (Users != null)
            {
                foreach (ConferenceParticipant p in Users)
                {
                    if (p != null)                
                        h += p.ToString();
                }
            }
            // StartTime and Duration are concatenated without explicit ToString calls. C# converts
            // them implicitly, so the DateTime text follows the current culture's format.
            return
                "Id = " + Id +
                ", Name = " + Name +
                ", StartTIme = " + StartTime +
                ", Duration = " + Duration +
                ", Users = " + h;
        }

    }

    /// <summary>
    /// Person to invite, identified by email, name and phone.
    /// </summary>
    [Serializable]
    public class ConferenceInvitee
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }

        public override string ToString()
        {
            // base.ToString() here is object.ToString, so the text starts with the full type name,
            // "Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceInvitee". Because IsNullOrEmpty
            // is used, an empty string also prints as "null".
            return base.ToString() +
                ", Name: " + (string.IsNullOrEmpty(Name) ? "null" : Name) +
                ", Email:" + (string.IsNullOrEmpty(Email) ? "null" : Email) +
                ", Phone:" + (string.IsNullOrEmpty(Phone) ? "null" : Phone);
        }
    }

    /// <summary>
    /// Automatic dial-out options, including optional SMS and mail alerts, each with its own lead
    /// time in minutes.
    /// </summary>
    [Serializable]
    public class ConferenceAutoDialoutSettings
    {
        public ConferenceAutoDialoutType Type { get; set; }
        public Int32 Seconds { get; set; }

        public Int32 ParticipantCount { get; set; }

        public bool SmsAlert { get; set; }
        public Int32 SmsAlertBeforeMinutes { get; set; }
        public bool MailAlert { get; set; }
        public Int32 MailAlertBeforeMinutes { get; set; }

        public override string ToString()
        {
            // The enum and the Int32 values are concatenated directly, so the enum prints as its
            // member name and each number prints in its default format.
            return
                "ConfAutoDialoutSettings: Type: " + Type +
                ", Seconds: " + Seconds +
                ", ParticipantCount: " + ParticipantCount +
                ", SmsAlert: " + SmsAlert.ToString() +
                ", SmsAlertBeforeMinutes: " + SmsAlertBeforeMinutes +
                ", MailAlert: " + MailAlert.ToString() +
                ", MailAlertBeforeMinutes: " + MailAlertBeforeMinutes;
        }
    }
}
