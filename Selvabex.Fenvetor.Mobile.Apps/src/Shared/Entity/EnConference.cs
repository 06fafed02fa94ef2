/*
 * Wraps a public API conference with local copying, schedule handling and server calls made
 * through DAL. The constructor builds a new object from any Conference. It creates new settings
 * objects and new lists but shares the participant and schedule objects, converts schedule start
 * times to local time and sorts them latest first. copy refreshes an existing instance in place
 * from another conference. The other methods each send one request through DAL, turn a null
 * response into ResponseCode.NoResponse and update local fields only as the response allows, with
 * the keypad profiles cached in two private fields.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;
using Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer;
using Conference = Selvabex.Fenvetor.PublicApi.Contracts.v11.Conference;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Entity
{
    public class EnConference : Conference
    {
        /// <summary>
        /// Cached moderator keypad profile. It stays null until a response or a source EnConference
        /// supplies one.
        /// </summary>
        ConferenceDtmfProfile modDtmfProfile;
        /// <summary>
        /// Cached participant keypad profile. LoadDtmfProfile counts the pair as cached only when
        /// this and the moderator profile are both set.
        /// </summary>
        ConferenceDtmfProfile partiDtmfProfile;

        #region Props, Constructors

        /// <summary>
        /// These two hide the members of the same names on Conference instead of overriding them,
        /// so a value set here is not seen through a Conference-typed reference to the same object.
        /// </summary>
        public ConferenceNumberList NumberList { get; private set; }
        public List<ConferenceNumber> DefaultNumbers { get; private set; }
        public EnConference() : base() { }

        /// <summary>
        /// The nested setting objects are new instances filled field by field. Participants and
        /// Schedules are new lists holding the same element objects as confInfo. A null
        /// Participants is left unassigned here, while a null Schedules becomes an empty list.
        /// </summary>
        public EnConference(Conference confInfo)
        {
            AccountId = confInfo.AccountId;
            if (confInfo.AutoDialoutSettings != null)
            {
                AutoDialoutSettings = new ConferenceAutoDialoutSettings();
                AutoDialoutSettings.MailAlert = confInfo.AutoDialoutSettings.MailAlert;
                AutoDialoutSettings.MailAlertBeforeMinutes = confInfo.AutoDialoutSettings.MailAlertBeforeMinutes;
                AutoDialoutSettings.ParticipantCount = confInfo.AutoDialoutSettings.ParticipantCount;
                AutoDialoutSettings.Seconds = confInfo.AutoDialoutSettings.Seconds;
                AutoDialoutSettings.SmsAlert = confInfo.AutoDialoutSettings.SmsAlert;
                AutoDialoutSettings.SmsAlertBeforeMinutes = confInfo.AutoDialoutSettings.SmsAlertBeforeMinutes;
                AutoDialoutSettings.Type = confInfo.AutoDialoutSettings.Type;
            }
            if (confInfo.Participants != null)
            {
                Participants = new List<ConferenceParticipant>(confInfo.Participants);
            }
            ConfirmationCode = confInfo.ConfirmationCode;
            Duration = confInfo.Duration;
            EntryType = confInfo.EntryType;
            Id = confInfo.Id;
            ModeratorPin = confInfo.ModeratorPin;
            Name = confInfo.Name;
            ParticipantPin = confInfo.ParticipantPin;
            if (confInfo.RecurrenceInfo != null)
            {
                RecurrenceInfo = new ConferenceRecurrenceInfo();
                RecurrenceInfo.DailyEveryWeekday = confInfo.RecurrenceInfo.DailyEveryWeekday;
                RecurrenceInfo.DailyIncludeSaturday = confInfo.RecurrenceInfo.DailyIncludeSaturday;
                RecurrenceInfo.DailyNthDay = confInfo.RecurrenceInfo.DailyNthDay;
                RecurrenceInfo.EndDate = confInfo.RecurrenceInfo.EndDate;
                RecurrenceInfo.Occurences = confInfo.RecurrenceInfo.Occurences;
                RecurrenceInfo.Pattern = confInfo.RecurrenceInfo.Pattern;
                RecurrenceInfo.PatternEndType = confInfo.RecurrenceInfo.PatternEndType;
                RecurrenceInfo.WeeklyFriday = confInfo.RecurrenceInfo.WeeklyFriday;
                RecurrenceInfo.WeeklyMonday = confInfo.RecurrenceInfo.WeeklyMonday;
                RecurrenceInfo.WeeklyNthWeek = confInfo.RecurrenceInfo.WeeklyNthWeek;
                RecurrenceInfo.WeeklySaturday = confInfo.RecurrenceInfo.WeeklySaturday;
                RecurrenceInfo.WeeklySunday = confInfo.RecurrenceInfo.WeeklySunday;
                RecurrenceInfo.WeeklyThursday = confInfo.RecurrenceInfo.WeeklyThursday;
                RecurrenceInfo.WeeklyTuesday = confInfo.RecurrenceInfo.WeeklyTuesday;
                RecurrenceInfo.WeeklyWednesday = confInfo.RecurrenceInfo.WeeklyWednesday;
            }
            RecurrenceString = confInfo.RecurrenceString;
            Recurring = confInfo.Recurring;
            RoomSize = confInfo.RoomSize;
            RoomType = confInfo.RoomType;
            if (confInfo.Schedules != null)
            {
                // A new list, so sorting or adding here does not reorder confInfo's own list.
                Schedules = new List<ConferenceSchedule>(confInfo.Schedules);
                // This changes StartTime on the element objects themselves, which are shared with
                // confInfo.Schedules. The schedules of an EnConference, as through GetClone, are
                // already local and are not converted again.
                if (!(confInfo is EnConference))
                {
                    foreach(ConferenceSchedule item in Schedules) {
                        item.StartTime = Utility.GetLocalTime(item.StartTime);
                    }
                }
                // Sorts by StartTime in descending order, so the latest schedule comes first. For
                // example, start times 09:00 and 10:00 end up ordered 10:00, 09:00.
                Schedules.Sort((x, y) =>
                {
                    return y.StartTime.CompareTo(x.StartTime);
                });
            }
            else
            {
                Schedules = new List<ConferenceSchedule>();
            }
            if (confInfo.Settings != null)
            {
                Settings = new ConferenceSettings();
                Settings.AutoRecord = confInfo.Settings.AutoRecord;
                Settings.CloseOnModeratorExit = confInfo.Settings.CloseOnModeratorExit;
                Settings.Dialout = confInfo.Settings.Dialout;
                Settings.EnterTone = confInfo.Settings.EnterTone;
                Settings.ExitTone = confInfo.Settings.ExitTone;
                Settings.LectureMode = confInfo.Settings.LectureMode;
                Settings.RollCall = confInfo.Settings.RollCall;
                Settings.WaitForModerator = confInfo.Settings.WaitForModerator;
                Settings.PlayParticipantCount = confInfo.Settings.PlayParticipantCount;
                Settings.AllowDialledInConfUserOnly = confInfo.Settings.AllowDialledInConfUserOnly;
            }
            if (confInfo.AutoMailSettings != null)
            {
                AutoMailSettings = new ConferenceMailSettings();
                AutoMailSettings.LockedReminder = confInfo.AutoMailSettings.LockedReminder;
                AutoMailSettings.PostCallReport = confInfo.AutoMailSettings.PostCallReport;
                AutoMailSettings.RecordingReport = confInfo.AutoMailSettings.RecordingReport;
                AutoMailSettings.ReservedConferenceStartReminder = confInfo.AutoMailSettings.ReservedConferenceStartReminder;
                AutoMailSettings.ReservedConfereneStartReminderMinutes = confInfo.AutoMailSettings.ReservedConfereneStartReminderMinutes;
                AutoMailSettings.StartNotification = confInfo.AutoMailSettings.StartNotification;
                AutoMailSettings.WaitForModeratorReminder = confInfo.AutoMailSettings.WaitForModeratorReminder;
            }
            StartTime = confInfo.StartTime;
            UserId = confInfo.UserId;
            // The cast is needed because the members are hidden, not overridden: reading
            // NumberList through the Conference-typed confInfo would return the base property, and
            // the private keypad fields are reachable only on an EnConference. Any other
            // Conference supplies its base values.
            EnConference source = confInfo as EnConference;
            NumberList = source != null ? source.NumberList : confInfo.NumberList;
            DefaultNumbers = source != null ? source.DefaultNumbers : confInfo.DefaultNumbers;
            modDtmfProfile = source != null ? source.modDtmfProfile : confInfo.ModratorDtmfProfile;
            partiDtmfProfile = source != null ? source.partiDtmfProfile : confInfo.ParticipantDtmfProfile;
        }

        /// <summary>
        /// Overwrites this instance from confInfo. Unlike the constructor, a null nested object or
        /// list on confInfo sets the same member here to null. Schedules are copied as they are,
        /// with no local-time conversion and no sorting.
        /// </summary>
        public void copy(Conference confInfo)
        {
            AccountId = confInfo.AccountId;
            if (confInfo.AutoDialoutSettings != null)
            {
                // An existing settings object is reused and overwritten, so other references to it
                // see the new values.
                if (AutoDialoutSettings == null)
                {
                    AutoDialoutSettings = new ConferenceAutoDialoutSettings();
                }
                AutoDialoutSettings.MailAlert = confInfo.AutoDialoutSettings.MailAlert;
                AutoDialoutSettings.MailAlertBeforeMinutes = confInfo.AutoDialoutSettings.MailAlertBeforeMinutes;
                AutoDialoutSettings.ParticipantCount = confInfo.AutoDialoutSettings.ParticipantCount;
                AutoDialoutSettings.Seconds = confInfo.AutoDialoutSettings.Seconds;
                AutoDialoutSettings.SmsAlert = confInfo.AutoDialoutSettings.SmsAlert;
                AutoDialoutSettings.SmsAlertBeforeMinutes = confInfo.AutoDialoutSettings.SmsAlertBeforeMinutes;
                AutoDialoutSettings.Type = confInfo.AutoDialoutSettings.Type;
            }
            else
            {
                AutoDialoutSettings = null;
            }
            if (confInfo.Participants != null)
            {
                if (Participants == null)
                {
                    // A missing list gets a new copy. An existing list is cleared and refilled, so
                    // the same list object goes on serving anyone who holds it.
                    Participants = new List<ConferenceParticipant>(confInfo.Participants);
                }
                else
                {
                    Participants.Clear();
                    foreach (var item in confInfo.Participants)
                    {
                        Participants.Add(item);
                    }
                }
            }
            else
            {
                Participants = null;
            }
            ConfirmationCode = confInfo.ConfirmationCode;
            Duration = confInfo.Duration;
            EntryType = confInfo.EntryType;
            Id = confInfo.Id;
            ModeratorPin = confInfo.ModeratorPin;
            Name = confInfo.Name;
            ParticipantPin = confInfo.ParticipantPin;
            if (confInfo.RecurrenceInfo != null)
            {
                if (RecurrenceInfo == null)
                {
                    RecurrenceInfo = new ConferenceRecurrenceInfo();
                }
                RecurrenceInfo.DailyEveryWeekday = confInfo.RecurrenceInfo.DailyEveryWeekday;
                RecurrenceInfo.DailyIncludeSaturday = confInfo.RecurrenceInfo.DailyIncludeSaturday;
                RecurrenceInfo.DailyNthDay = confInfo.RecurrenceInfo.DailyNthDay;
                RecurrenceInfo.EndDate = confInfo.RecurrenceInfo.EndDate;
                RecurrenceInfo.Occurences = confInfo.RecurrenceInfo.Occurences;
                RecurrenceInfo.Pattern = confInfo.RecurrenceInfo.Pattern;
                RecurrenceInfo.PatternEndType = confInfo.RecurrenceInfo.PatternEndType;
                RecurrenceInfo.WeeklyFriday = confInfo.RecurrenceInfo.WeeklyFriday;
                RecurrenceInfo.WeeklyMonday = confInfo.RecurrenceInfo.WeeklyMonday;
                RecurrenceInfo.WeeklyNthWeek = confInfo.RecurrenceInfo.WeeklyNthWeek;
                RecurrenceInfo.WeeklySaturday = confInfo.RecurrenceInfo.WeeklySaturday;
                RecurrenceInfo.WeeklySunday = confInfo.RecurrenceInfo.WeeklySunday;
                RecurrenceInfo.WeeklyThursday = confInfo.RecurrenceInfo.WeeklyThursday;
                RecurrenceInfo.WeeklyTuesday = confInfo.RecurrenceInfo.WeeklyTuesday;
                RecurrenceInfo.WeeklyWednesday = confInfo.RecurrenceInfo.WeeklyWednesday;
            }
            else
            {
                RecurrenceInfo = null;
            }
            RecurrenceString = confInfo.RecurrenceString;
            Recurring = confInfo.Recurring;
            RoomSize = confInfo.RoomSize;
            RoomType = confInfo.RoomType;
            if (confInfo.Schedules != null)
            {
                if (Schedules == null)
                {
                    Schedules = new List<ConferenceSchedule>(confInfo.Schedules);
                }
                else
                {
                    Schedules.Clear();
                    foreach (var s in confInfo.Schedules)
                    {
                        Schedules.Add(s);
                    }
                }
            }
            else
            {
                // After this, EditRecurringSchedule and DeleteRecurringSchedule would call Find on
                // a null list, so they need a conference whose schedules are set.
                Schedules = null;
            }
            if (confInfo.Settings != null)
            {
                if (Settings == null)
                {
                    Settings = new ConferenceSettings();
                }
                Settings.AutoRecord = confInfo.Settings.AutoRecord;
                Settings.CloseOnModeratorExit = confInfo.Settings.CloseOnModeratorExit;
                Settings.Dialout = confInfo.Settings.Dialout;
                Settings.EnterTone = confInfo.Settings.EnterTone;
                Settings.ExitTone = confInfo.Settings.ExitTone;
                Settings.LectureMode = confInfo.Settings.LectureMode;
                Settings.RollCall = confInfo.Settings.RollCall;
                Settings.WaitForModerator = confInfo.Settings.WaitForModerator;
                Settings.PlayParticipantCount = confInfo.Settings.PlayParticipantCount;
                Settings.AllowDialledInConfUserOnly = confInfo.Settings.AllowDialledInConfUserOnly;
            }
            else
            {
                Settings = null;
            }
            if (confInfo.AutoMailSettings != null)
            {
                if (AutoMailSettings == null)
                {
                    AutoMailSettings = new ConferenceMailSettings();
                }
                AutoMailSettings.LockedReminder = confInfo.AutoMailSettings.LockedReminder;
                AutoMailSettings.PostCallReport = confInfo.AutoMailSettings.PostCallReport;
                AutoMailSettings.RecordingReport = confInfo.AutoMailSettings.RecordingReport;
                AutoMailSettings.ReservedConferenceStartReminder = confInfo.AutoMailSettings.ReservedConferenceStartReminder;
                AutoMailSettings.ReservedConfereneStartReminderMinutes = confInfo.AutoMailSettings.ReservedConfereneStartReminderMinutes;
                AutoMailSettings.StartNotification = confInfo.AutoMailSettings.StartNotification;
                AutoMailSettings.WaitForModeratorReminder = confInfo.AutoMailSettings.WaitForModeratorReminder;
            }
            else
            {
                AutoMailSettings = null;
            }
            StartTime = confInfo.StartTime;
            UserId = confInfo.UserId;
            // The same hidden-member lookup as in the constructor.
            EnConference source = confInfo as EnConference;
            NumberList = source != null ? source.NumberList : confInfo.NumberList;
            DefaultNumbers = source != null ? source.DefaultNumbers : confInfo.DefaultNumbers;
            modDtmfProfile = source != null ? source.modDtmfProfile : confInfo.ModratorDtmfProfile;
            partiDtmfProfile = source != null ? source.partiDtmfProfile : confInfo.ParticipantDtmfProfile;
        }
        #endregion //Props, Constructors

        /// <summary>
        /// Goes through the copy constructor, which shares the schedule objects and leaves their
        /// local times as they are.
        /// </summary>
        public EnConference GetClone()
        {
            return new EnConference(this);
        }

        public ResponseCode Dialout(List<ConferenceParticipant> userList)
        {
            // The server's code is returned unchanged; only a missing response becomes NoResponse.
            ResConferenceDialout res = DAL.ConferenceDailout(Id, userList);
            if (res == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                return res.Code;
            }
        }

        public ResponseCode ChangePins(string userId)
        {
            ReqConferenceGenerateNewPins req = new ReqConferenceGenerateNewPins();
            req.ConferenceId = this.Id;
            ResConferenceGenerateNewPins res = DAL.ChangeConferencePin(req);
            if (res == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                // Both pins are replaced together from the response, and only on Ok. Any other
                // code leaves the old pins.
                if (res.Code == ResponseCode.Ok)
                {
                    this.ParticipantPin = res.ParticipantPin;
                    this.ModeratorPin = res.ModeratorPin;
                }
                return res.Code;
            }
        }

        public ResponseCode LoadNumberList()
        {
            // Unlike ChangePins, any response overwrites the number list and default numbers,
            // whatever its code.
            ResConferenceGetNumberList res = DAL.RequestGetConferenceNumberList(this.Id);
            if (res == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                this.NumberList = res.NumberList;
                this.DefaultNumbers = res.DefaultNumbers;
                return res.Code;
            }
        }

        /// <summary>
        /// Fails with NoResponse, without a request, when no local schedule has the
        /// same Id. Start times are kept in local time here and converted to universal time only
        /// for the request.
        /// </summary>
        public ResponseCode EditRecurringSchedule(ConferenceSchedule schedule, bool sendMailInvite, bool sendSmsInvite)
        {
            // Matching is by Id only, so if several schedules share an Id, the first one found is
            // edited.
            ConferenceSchedule match = Schedules.Find(sch => { return sch.Id == schedule.Id; });
            if (match != null)
            {
                // The old local time is kept so that the list is sorted again only when the edit
                // moves the start time.
                DateTime oldTime = match.StartTime;
                ReqConferenceScheduleEdit req = new ReqConferenceScheduleEdit();
                req.ConferenceId = this.Id;
                // The request takes its values from the schedule argument, not from the local
                // match. Only StartTime is converted, from local to universal time.
                req.ConferenceUsers = schedule.Users;
                req.Duration = schedule.Duration;
                req.Name = schedule.Name;
                req.ScheduleId = schedule.Id;
                req.SendInviteMail = sendMailInvite;
                req.SendInviteSms = sendSmsInvite;
                req.StartTime = Utility.GetUniversalTime(schedule.StartTime);
                ResConferenceScheduleEdit res = DAL.EditRecurringSchedule(req);
                if (res == null)
                {
                    return ResponseCode.NoResponse;
                }
                if (res.Code == ResponseCode.Ok)
                {
                    // Local fields are copied from the argument only after the server answers Ok,
                    // and any other code leaves the local schedule unchanged. The match keeps its
                    // object identity, so other holders of that object see the edit.
                    match.Duration = schedule.Duration;
                    match.Id = schedule.Id;
                    match.Name = schedule.Name;
                    match.StartTime = schedule.StartTime;
                    match.Users = schedule.Users;
                    if (oldTime != match.StartTime)
                    {
                        // Sorting again keeps the constructor's latest-first order. For example,
                        // with schedules at 10:00 and 09:00, moving the 09:00 one to 11:00 puts it
                        // first: 11:00, 10:00.
                        Schedules.Sort((x, y) =>
                        {
                            return y.StartTime.CompareTo(x.StartTime);
                        });
                    }

                }
                return res.Code;
            }
            else
            {
                return ResponseCode.NoResponse;
            }
        }

        /// <summary>
        /// Returns NoResponse, without a server call, when the Id is not in the local
        /// schedule list. The local entry is removed only after the server reports success.
        /// </summary>
        public ResponseCode DeleteRecurringSchedule(string scheduleId)
        {
            ConferenceSchedule match = Schedules.Find(sch => { return sch.Id == scheduleId; });
            if (match != null)
            {
                ReqConferenceScheduleDelete req = new ReqConferenceScheduleDelete();
                req.ConferenceId = this.Id;
                req.ScheduleId = scheduleId;
                ResConferenceScheduleDelete res = DAL.DeleteRecurringSchedule(req);
                if (res == null)
                {
                    return ResponseCode.NoResponse;
                }
                if (res.Code == ResponseCode.Ok)
                {
                    // Removes the exact object found above, so other schedules that share the Id
                    // stay in the list.
                    Schedules.Remove(match);
                }
                return res.Code;
            }
            else
            {
                return ResponseCode.NoResponse;
            }
        }

        /// <summary>
        /// Builds the URL locally through Utility.GetNumberListUrl with no server call.
        /// GetNumberListUrlShort sends this same URL to be shortened.
        /// </summary>
        public string GetNumberListUrlLong()
        {
            return Utility.GetNumberListUrl(this);
        }

        /// <summary>
        /// Both out values are overwritten by the response. The initial Ok and empty
        /// message only hold if the call throws before the assignments. A missing response gives
        /// NoResponse and no URL.
        /// </summary>
        public string GetNumberListUrlShort(out ResponseCode responseCode, out string errorMessage)
        {
            responseCode = ResponseCode.Ok;
            errorMessage = String.Empty;
            ReqCreateShortUrl req = new ReqCreateShortUrl();
            req.Url = Utility.GetNumberListUrl(this);
            ResCreateShortUrl res = DAL.RequestGetShortUrl(req);
            if (res == null)
            {
                responseCode = ResponseCode.NoResponse;
                return null;
            }
            responseCode = res.Code;
            errorMessage = res.ErrorMessage;
            return res.ShortUrl;
        }

        /// <summary>
        /// Fetches both keypad profiles lazily. It returns Ok with no request when both are
        /// cached. If only one is cached, both are fetched again.
        /// </summary>
        public ResponseCode LoadDtmfProfile()
        {
            // The cache counts only when both profiles are non-null. For example, a response whose
            // moderator profile is null makes every later call request both profiles again.
            if (modDtmfProfile != null && partiDtmfProfile != null)
            {
                return ResponseCode.Ok;
            }
            ReqConferenceGetDtmfProfile req = new ReqConferenceGetDtmfProfile();
            req.ConferenceId = this.Id;
            ResConferenceGetDtmfProfile res = DAL.RequestGetDtmfProfile(req);
            // Both caches are cleared before the response is checked, so a null response leaves
            // both null and the next call asks the server again.
            modDtmfProfile = null;
            partiDtmfProfile = null;
            if (res == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                // The fields take whatever the response holds, even when its code is not Ok. The
                // getters below still return null in that case because they check the code.
                partiDtmfProfile = res.ParticipantProfile;
                modDtmfProfile = res.ModratorProfile;
                return res.Code;
            }
        }

        /// <summary>
        /// May send a request on first use. Returns null for any code other than Ok, including
        /// NoResponse.
        /// </summary>
        public ConferenceDtmfProfile GetModeratorDtmfProfile()
        {
            if (LoadDtmfProfile() == ResponseCode.Ok)
            {
                return modDtmfProfile;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Works like the moderator getter. LoadDtmfProfile fetches both profiles at once, so
        /// calling either getter also fills the cache for the other.
        /// </summary>
        public ConferenceDtmfProfile GetParticipantDtmfProfile()
        {
            if (LoadDtmfProfile() == ResponseCode.Ok)
            {
                return partiDtmfProfile;
            }
            else
            {
                return null;
            }
        }
    }
}
