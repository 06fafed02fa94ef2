/*
 * Wraps a conference record for the mobile app and routes its operations to the DAL, turning each
 * reply into a ResponseCode or a raw response object. The conversion constructor and copy() both
 * fill an instance from a contract Conference, but they differ. The constructor builds fresh
 * nested settings objects, converts schedule times to local time and sorts the schedules newest
 * first. copy() overwrites the existing objects in place and keeps nulls from the source.
 * Live-view commands are gated on registrationId, which StartLiveView sets and a successful
 * StopRecevingConferenceLiveStates clears. DTMF profiles are cached in two private fields that
 * LoadDtmfProfile fills on demand.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;
using Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request;
using Selvabex.Fenvetor.PublicApi.Contracts;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Entity
{
    /// <summary>
    /// Derives from Conference and is accepted wherever a contract Conference is expected. GetClone
    /// relies on this when it passes itself to the conversion constructor.
    /// </summary>
    public class EnConference : Conference
    {
        /// <summary>
        /// Holds the live-view registration returned by DAL.Register in StartLiveView. Every live
        /// command checks it with IsNullOrWhiteSpace, so null, empty and blank all count as not
        /// registered. Dialout also uses it to choose its request route. Neither constructor nor
        /// copy sets it, so a clone starts unregistered.
        /// </summary>
        string registrationId;
        /// <summary>
        /// Set from the source in the constructor or copy, or replaced by LoadNumberList. It hides
        /// the same-named member of the contract type, which is why the constructor reads it
        /// through an EnConference cast.
        /// </summary>
        public ConferenceNumberList NumberList { get; private set; }
        public List<ConferenceNumber> DefaultNumbers { get; private set; }

        /// <summary>
        /// Cached moderator DTMF profile. LoadDtmfProfile treats the cache as filled only when this
        /// field and partiDtmfProfile are both non-null.
        /// </summary>
        private ConferenceDtmfProfile modDtmfProfile;

        private ConferenceDtmfProfile partiDtmfProfile;

        /// <summary>
        /// Leaves every property at its default, so Schedules, Settings and the profile caches
        /// start as whatever the base type initialises.
        /// </summary>
        public EnConference()
        {
        }

        /// <summary>
        /// Builds a new instance from any contract Conference. Nested settings, recurrence and mail
        /// objects are rebuilt field by field, but the Participants and Schedules lists are new
        /// lists holding the same element objects as the source. A null Schedules becomes an empty
        /// list and AutoMailSettings is never left null. Other missing nested objects stay at their
        /// defaults.
        /// </summary>
        public EnConference(PublicApi.Contracts.v11.Conference confInfo)
        {
            this.AccountId = confInfo.AccountId;

            if (confInfo.AutoDialoutSettings != null)
            {
                this.AutoDialoutSettings = new ConferenceAutoDialoutSettings();
                this.AutoDialoutSettings.MailAlert = confInfo.AutoDialoutSettings.MailAlert;
                this.AutoDialoutSettings.MailAlertBeforeMinutes = confInfo.AutoDialoutSettings.MailAlertBeforeMinutes;
                this.AutoDialoutSettings.ParticipantCount = confInfo.AutoDialoutSettings.ParticipantCount;
                this.AutoDialoutSettings.Seconds = confInfo.AutoDialoutSettings.Seconds;
                this.AutoDialoutSettings.SmsAlert = confInfo.AutoDialoutSettings.SmsAlert;
                this.AutoDialoutSettings.SmsAlertBeforeMinutes = confInfo.AutoDialoutSettings.SmsAlertBeforeMinutes;
                this.AutoDialoutSettings.Type = confInfo.AutoDialoutSettings.Type;
            }

            if (confInfo.Participants != null)
            {
                // A new list holding the same participant objects, so later changes to the list do
                // not reach the source, but changes to a participant do.
                this.Participants = new List<ConferenceParticipant>(confInfo.Participants);
            }

            this.ConfirmationCode = confInfo.ConfirmationCode;
            this.Duration = confInfo.Duration;
            this.EntryType = confInfo.EntryType;
            this.Id = confInfo.Id;
            this.ModeratorPin = confInfo.ModeratorPin;
            this.Name = confInfo.Name;
            this.ParticipantPin = confInfo.ParticipantPin;

            if (confInfo.RecurrenceInfo != null)
            {
                this.RecurrenceInfo = new ConferenceRecurrenceInfo();

                this.RecurrenceInfo.DailyEveryWeekday = confInfo.RecurrenceInfo.DailyEveryWeekday;
                this.RecurrenceInfo.DailyIncludeSaturday = confInfo.RecurrenceInfo.DailyIncludeSaturday;
                this.RecurrenceInfo.DailyNthDay = confInfo.RecurrenceInfo.DailyNthDay;
                this.RecurrenceInfo.EndDate = confInfo.RecurrenceInfo.EndDate;
                this.RecurrenceInfo.Occurences = confInfo.RecurrenceInfo.Occurences;
                this.RecurrenceInfo.Pattern = confInfo.RecurrenceInfo.Pattern;
                this.RecurrenceInfo.PatternEndType = confInfo.RecurrenceInfo.PatternEndType;
                this.RecurrenceInfo.WeeklyFriday = confInfo.RecurrenceInfo.WeeklyFriday;
                this.RecurrenceInfo.WeeklyMonday = confInfo.RecurrenceInfo.WeeklyMonday;
                this.RecurrenceInfo.WeeklyNthWeek = confInfo.RecurrenceInfo.WeeklyNthWeek;
                this.RecurrenceInfo.WeeklySaturday = confInfo.RecurrenceInfo.WeeklySaturday;
                this.RecurrenceInfo.WeeklySunday = confInfo.RecurrenceInfo.WeeklySunday;
                this.RecurrenceInfo.WeeklyThursday = confInfo.RecurrenceInfo.WeeklyThursday;
                this.RecurrenceInfo.WeeklyTuesday = confInfo.RecurrenceInfo.WeeklyTuesday;
                this.RecurrenceInfo.WeeklyWednesday = confInfo.RecurrenceInfo.WeeklyWednesday;
            }

            this.RecurrenceString = confInfo.RecurrenceString;
            this.Recurring = confInfo.Recurring;
            this.RoomSize = confInfo.RoomSize;
            this.RoomType = confInfo.RoomType;

            if (confInfo.Schedules != null)
            {
                this.Schedules = new List<ConferenceSchedule>(confInfo.Schedules);
                // The schedule objects are shared with confInfo, so the time conversion below also
                // rewrites the StartTime on the source's own schedules.
                foreach (ConferenceSchedule schedule in this.Schedules)
                {
                    // The conversion runs only when the source is a plain contract object. An
                    // EnConference source, as in GetClone, keeps its start times unchanged.
                    if (!(confInfo is EnConference))
                    {
                        schedule.StartTime = Utility.GetLocalTime(schedule.StartTime);
                    }
                }
                // Sorts in descending order because y is compared with x. For example, schedules
                // starting at 09:00 and 10:00 on the same day end up as 10:00, then 09:00.
                // EditRecurringSchedule uses the same order when it re-sorts.
                Schedules.Sort(delegate(ConferenceSchedule x, ConferenceSchedule y)
                {
                    return y.StartTime.CompareTo(x.StartTime);
                });
            }
            else
            {
                // An empty list here lets EditRecurringSchedule and DeleteRecurringSchedule call
                // Find without a null check.
                Schedules = new List<ConferenceSchedule>();
            }

            if (confInfo.Settings != null)
            {
                this.Settings = new ConferenceSettings();
                this.Settings.AutoRecord = confInfo.Settings.AutoRecord;
                this.Settings.CloseOnModeratorExit = confInfo.Settings.CloseOnModeratorExit;
                this.Settings.Dialout = confInfo.Settings.Dialout;
                this.Settings.EnterTone = confInfo.Settings.EnterTone;
                this.Settings.ExitTone = confInfo.Settings.ExitTone;
                this.Settings.LectureMode = confInfo.Settings.LectureMode;
                this.Settings.RollCall = confInfo.Settings.RollCall;
                this.Settings.RollCallNameOnEntry = confInfo.Settings.RollCallNameOnEntry;
                this.Settings.RollCallNameOnExit = confInfo.Settings.RollCallNameOnExit;
                this.Settings.WaitForModerator = confInfo.Settings.WaitForModerator;
                this.Settings.PlayParticipantCount = confInfo.Settings.PlayParticipantCount;
                this.Settings.AllowDialledInConfUserOnly = confInfo.Settings.AllowDialledInConfUserOnly;
                this.Settings.ParticipantGate = confInfo.Settings.ParticipantGate;
            }

            // Ensures AutoMailSettings is non-null even when the source carries none. When the
            // source does carry settings, the block below replaces this instance with a populated
            // one.
            if (AutoMailSettings == null)
            {
                AutoMailSettings = new ConferenceMailSettings();
            }

            if (confInfo.AutoMailSettings != null)
            {
                this.AutoMailSettings = new ConferenceMailSettings();
                this.AutoMailSettings.LockedReminder = confInfo.AutoMailSettings.LockedReminder;
                this.AutoMailSettings.PostCallReport = confInfo.AutoMailSettings.PostCallReport;
                this.AutoMailSettings.RecordingReport = confInfo.AutoMailSettings.RecordingReport;
                this.AutoMailSettings.ReservedConferenceStartReminder = confInfo.AutoMailSettings.ReservedConferenceStartReminder;
                this.AutoMailSettings.ReservedConfereneStartReminderMinutes = confInfo.AutoMailSettings.ReservedConfereneStartReminderMinutes;
                this.AutoMailSettings.StartNotification = confInfo.AutoMailSettings.StartNotification;
                this.AutoMailSettings.WaitForModeratorReminder = confInfo.AutoMailSettings.WaitForModeratorReminder;
            }

            this.StartTime = confInfo.StartTime;
            this.UserId = confInfo.UserId;

            // The NumberList, DefaultNumbers and profile caches declared here are separate from
            // the contract members reached through confInfo. Reading them through the cast copies
            // an EnConference's loaded data rather than the base values. The references are
            // shared, not duplicated.
            EnConference source = confInfo as EnConference;
            this.NumberList = source != null ? source.NumberList : confInfo.NumberList;
            this.DefaultNumbers = source != null ? source.DefaultNumbers : confInfo.DefaultNumbers;
            this.modDtmfProfile = source != null ? source.modDtmfProfile : confInfo.ModratorDtmfProfile;
            this.partiDtmfProfile = source != null ? source.partiDtmfProfile : confInfo.ParticipantDtmfProfile;
        }

        /// <summary>
        /// Refreshes this instance in place from confInfo. Existing nested settings objects and
        /// lists are reused and overwritten, so code holding references to them sees the new
        /// values. Unlike the constructor, a null nested object in the source sets the target to
        /// null (including Schedules and AutoMailSettings), schedule times are not converted to
        /// local time, and the schedule list is not sorted. registrationId is left untouched.
        /// </summary>
        public void copy(PublicApi.Contracts.v11.Conference confInfo)
        {
            this.AccountId = confInfo.AccountId;

            if (confInfo.AutoDialoutSettings != null)
            {
                if (this.AutoDialoutSettings == null)
                {
                    this.AutoDialoutSettings = new ConferenceAutoDialoutSettings();
                }

                this.AutoDialoutSettings.MailAlert = confInfo.AutoDialoutSettings.MailAlert;
                this.AutoDialoutSettings.MailAlertBeforeMinutes = confInfo.AutoDialoutSettings.MailAlertBeforeMinutes;
                this.AutoDialoutSettings.ParticipantCount = confInfo.AutoDialoutSettings.ParticipantCount;
                this.AutoDialoutSettings.Seconds = confInfo.AutoDialoutSettings.Seconds;
                this.AutoDialoutSettings.SmsAlert = confInfo.AutoDialoutSettings.SmsAlert;
                this.AutoDialoutSettings.SmsAlertBeforeMinutes = confInfo.AutoDialoutSettings.SmsAlertBeforeMinutes;
                this.AutoDialoutSettings.Type = confInfo.AutoDialoutSettings.Type;
            }
            else
            {
                this.AutoDialoutSettings = null;
            }

            if (confInfo.Participants != null)
            {
                if (this.Participants == null)
                {
                    this.Participants = new List<ConferenceParticipant>(confInfo.Participants);
                }
                else
                {
                    // Clears and refills the existing list rather than replacing it, so other
                    // holders of the same list see the new participants.
                    this.Participants.Clear();
                    foreach (var item in confInfo.Participants)
                    {
                        this.Participants.Add(item);
                    }
                }
            }
            else
            {
                this.Participants = null;
            }

            this.ConfirmationCode = confInfo.ConfirmationCode;
            this.Duration = confInfo.Duration;
            this.EntryType = confInfo.EntryType;
            this.Id = confInfo.Id;
            this.ModeratorPin = confInfo.ModeratorPin;
            this.Name = confInfo.Name;
            this.ParticipantPin = confInfo.ParticipantPin;

            if (confInfo.RecurrenceInfo != null)
            {
                if (this.RecurrenceInfo == null)
                {
                    this.RecurrenceInfo = new ConferenceRecurrenceInfo();
                }

                this.RecurrenceInfo.DailyEveryWeekday = confInfo.RecurrenceInfo.DailyEveryWeekday;
                this.RecurrenceInfo.DailyIncludeSaturday = confInfo.RecurrenceInfo.DailyIncludeSaturday;
                this.RecurrenceInfo.DailyNthDay = confInfo.RecurrenceInfo.DailyNthDay;
                this.RecurrenceInfo.EndDate = confInfo.RecurrenceInfo.EndDate;
                this.RecurrenceInfo.Occurences = confInfo.RecurrenceInfo.Occurences;
                this.RecurrenceInfo.Pattern = confInfo.RecurrenceInfo.Pattern;
                this.RecurrenceInfo.PatternEndType = confInfo.RecurrenceInfo.PatternEndType;
                this.RecurrenceInfo.WeeklyFriday = confInfo.RecurrenceInfo.WeeklyFriday;
                this.RecurrenceInfo.WeeklyMonday = confInfo.RecurrenceInfo.WeeklyMonday;
                this.RecurrenceInfo.WeeklyNthWeek = confInfo.RecurrenceInfo.WeeklyNthWeek;
                this.RecurrenceInfo.WeeklySaturday = confInfo.RecurrenceInfo.WeeklySaturday;
                this.RecurrenceInfo.WeeklySunday = confInfo.RecurrenceInfo.WeeklySunday;
                this.RecurrenceInfo.WeeklyThursday = confInfo.RecurrenceInfo.WeeklyThursday;
                this.RecurrenceInfo.WeeklyTuesday = confInfo.RecurrenceInfo.WeeklyTuesday;
                this.RecurrenceInfo.WeeklyWednesday = confInfo.RecurrenceInfo.WeeklyWednesday;
            }
            else
            {
                this.RecurrenceInfo = null;
            }

            this.RecurrenceString = confInfo.RecurrenceString;
            this.Recurring = confInfo.Recurring;
            this.RoomSize = confInfo.RoomSize;
            this.RoomType = confInfo.RoomType;

            if (confInfo.Schedules != null)
            {
                if (this.Schedules == null)
                {
                    this.Schedules = new List<ConferenceSchedule>(confInfo.Schedules);
                }
                else
                {
                    // Schedules are copied in source order, with no local-time conversion and no
                    // re-sort, so their order and time zone follow confInfo as given.
                    this.Schedules.Clear();
                    foreach (var item in confInfo.Schedules)
                    {
                        this.Schedules.Add(item);
                    }
                }
            }
            else
            {
                // Here a missing source list leaves Schedules null, whereas the constructor would
                // substitute an empty list.
                this.Schedules = null;
            }

            if (confInfo.Settings != null)
            {
                if (this.Settings == null)
                {
                    this.Settings = new ConferenceSettings();
                }

                this.Settings.AutoRecord = confInfo.Settings.AutoRecord;
                this.Settings.CloseOnModeratorExit = confInfo.Settings.CloseOnModeratorExit;
                this.Settings.Dialout = confInfo.Settings.Dialout;
                this.Settings.EnterTone = confInfo.Settings.EnterTone;
                this.Settings.ExitTone = confInfo.Settings.ExitTone;
                this.Settings.LectureMode = confInfo.Settings.LectureMode;
                this.Settings.RollCall = confInfo.Settings.RollCall;
                this.Settings.RollCallNameOnEntry = confInfo.Settings.RollCallNameOnEntry;
                this.Settings.RollCallNameOnExit = confInfo.Settings.RollCallNameOnExit;
                this.Settings.WaitForModerator = confInfo.Settings.WaitForModerator;
                this.Settings.PlayParticipantCount = confInfo.Settings.PlayParticipantCount;
                this.Settings.AllowDialledInConfUserOnly = confInfo.Settings.AllowDialledInConfUserOnly;
                this.Settings.ParticipantGate = confInfo.Settings.ParticipantGate;
            }
            else
            {
                this.Settings = null;
            }

            if (confInfo.AutoMailSettings != null)
            {
                if (this.AutoMailSettings == null)
                {
                    this.AutoMailSettings = new ConferenceMailSettings();
                }
                this.AutoMailSettings.LockedReminder = confInfo.AutoMailSettings.LockedReminder;
                this.AutoMailSettings.PostCallReport = confInfo.AutoMailSettings.PostCallReport;
                this.AutoMailSettings.RecordingReport = confInfo.AutoMailSettings.RecordingReport;
                this.AutoMailSettings.ReservedConferenceStartReminder = confInfo.AutoMailSettings.ReservedConferenceStartReminder;
                this.AutoMailSettings.ReservedConfereneStartReminderMinutes = confInfo.AutoMailSettings.ReservedConfereneStartReminderMinutes;
                this.AutoMailSettings.StartNotification = confInfo.AutoMailSettings.StartNotification;
                this.AutoMailSettings.WaitForModeratorReminder = confInfo.AutoMailSettings.WaitForModeratorReminder;
            }
            else
            {
                this.AutoMailSettings = null;
            }

            this.StartTime = confInfo.StartTime;
            this.UserId = confInfo.UserId;

            // Same cast-based choice as in the constructor, so copying from an EnConference also
            // carries over its loaded number lists and cached DTMF profiles.
            EnConference source = confInfo as EnConference;
            this.NumberList = source != null ? source.NumberList : confInfo.NumberList;
            this.DefaultNumbers = source != null ? source.DefaultNumbers : confInfo.DefaultNumbers;
            this.modDtmfProfile = source != null ? source.modDtmfProfile : confInfo.ModratorDtmfProfile;
            this.partiDtmfProfile = source != null ? source.partiDtmfProfile : confInfo.ParticipantDtmfProfile;
        }

        /// <summary>
        /// This goes through the conversion constructor, so the schedule list is re-sorted; start
        /// times that are already local are not converted again. The schedule, participant, number
        /// list and DTMF profile objects are shared with this instance, not duplicated.
        /// </summary>
        public EnConference GetClone()
        {
            return new EnConference(this);
        }

        /// <summary>
        /// With an active live registration, the request goes through the live-view call without a
        /// conference id. Otherwise it is sent by this.Id. In both routes a null reply maps to
        /// ServerException and any other reply passes its own Code through.
        /// </summary>
        public ResponseCode Dialout(List<ConferenceParticipant> userList)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                RespBaseV11 response = DAL.RequestConferenceDailoutOut(userList);
                if (response == null)
                {
                    return ResponseCode.ServerException;
                }
                return response.Code;
            }

            ResConferenceDialout conferenceDialoutResponse = DAL.ConferenceDailout(this.Id, userList);
            if (conferenceDialoutResponse == null)
            {
                return ResponseCode.ServerException;
            }
            else
            {
                return conferenceDialoutResponse.Code;
            }
        }

        /// <summary>
        /// Asks the server for new PINs for this.Id. Only on Success are both local PINs replaced;
        /// any other code leaves them as they were and is returned unchanged.
        /// </summary>
        public ResponseCode ChangePins(string userId)
        {
            ReqConferenceGenerateNewPins reqConferenceGenerateNewPins = new ReqConferenceGenerateNewPins();
            reqConferenceGenerateNewPins.ConferenceId = this.Id;

            ResConferenceGenerateNewPins resConferenceGenerateNewPins = DAL.ChangeConferencePin(reqConferenceGenerateNewPins);

            if (resConferenceGenerateNewPins == null)
            {
                return ResponseCode.ServerException;
            }
            else
            {
                if (resConferenceGenerateNewPins.Code == ResponseCode.Success)
                {
                    this.ParticipantPin = resConferenceGenerateNewPins.ParticipantPin;
                    this.ModeratorPin = resConferenceGenerateNewPins.ModeratorPin;
                }

                return resConferenceGenerateNewPins.Code;
            }
        }

        /// <summary>
        /// A non-null reply overwrites both number lists whatever its Code says, and that Code is
        /// then returned. A null reply leaves the lists untouched.
        /// </summary>
        public ResponseCode LoadNumberList()
        {
            ResConferenceGetNumberList resConferenceGetNumberList = DAL.RequestGetConferenceNumberList(this.Id);
            if (resConferenceGetNumberList == null)
            {
                return ResponseCode.ServerException;
            }

            this.NumberList = resConferenceGetNumberList.NumberList;
            this.DefaultNumbers = resConferenceGetNumberList.DefaultNumbers;

            return resConferenceGetNumberList.Code;
        }

        /// <summary>
        /// Looks up the local schedule by Id first. If there is no match, it returns
        /// ServerException without sending anything.
        /// </summary>
        public ResponseCode EditRecurringSchedule(ConferenceSchedule schedule, bool sendMailInvite, bool sendSmsInvite)
        {
            ConferenceSchedule currentSchedule = this.Schedules.Find(delegate(ConferenceSchedule sch)
                {
                    return sch.Id == schedule.Id;
                });

            if (currentSchedule != null)
            {
                ReqConferenceScheduleEdit req = new ReqConferenceScheduleEdit();
                req.ConferenceId = this.Id;
                req.ConferenceUsers = schedule.Users;
                req.Duration = schedule.Duration;
                req.Name = schedule.Name;
                req.ScheduleId = schedule.Id;
                req.SendInviteMail = sendMailInvite;
                req.SendInviteSms = sendSmsInvite;
                // Local schedules hold local times, so the start time is converted back to
                // universal time before sending.
                req.StartTime = Utility.GetUniversalTime(schedule.StartTime);

                ResConferenceScheduleEdit edit = DAL.EditRecurringSchedule(req);

                // A missing response is reported as ServerException.
                if (edit == null)
                {
                    return ResponseCode.ServerException;
                }
                // On Success the fields are written into the existing schedule object rather than
                // swapping in the passed one, so references already held to it stay valid.
                if (edit.Code == ResponseCode.Success)
                {
                    currentSchedule.Duration = schedule.Duration;
                    currentSchedule.Id = schedule.Id;
                    currentSchedule.Name = schedule.Name;

                    DateTime oldStartTime = currentSchedule.StartTime;

                    currentSchedule.StartTime = schedule.StartTime;
                    currentSchedule.Users = schedule.Users;

                    // The list is re-sorted only when the start time actually changed. For
                    // example, moving a 09:00 schedule to 11:00 may move it ahead of a 10:00 one,
                    // while a name-only edit keeps the order.
                    if (oldStartTime != currentSchedule.StartTime)
                    {
                        Schedules.Sort(delegate(ConferenceSchedule x, ConferenceSchedule y)
                        {
                            return y.StartTime.CompareTo(x.StartTime);
                        });
                    }
                }

                return edit.Code;
            }

            return ResponseCode.ServerException;
        }

        /// <summary>
        /// Follows the same lookup-first pattern as EditRecurringSchedule. An unknown scheduleId
        /// returns ServerException with no request, and the local entry is removed only after the
        /// server reports Success.
        /// </summary>
        public ResponseCode DeleteRecurringSchedule(string scheduleId)
        {
            ConferenceSchedule currentSchedule = this.Schedules.Find(delegate(ConferenceSchedule sch)
            {
                return sch.Id == scheduleId;
            });

            if (currentSchedule != null)
            {
                ReqConferenceScheduleDelete req = new ReqConferenceScheduleDelete();
                req.ConferenceId = this.Id;
                req.ScheduleId = scheduleId;

                ResConferenceScheduleDelete delete = DAL.DeleteRecurringSchedule(req);

                if (delete == null)
                {
                    return ResponseCode.ServerException;
                }

                if (delete.Code == ResponseCode.Success)
                {
                    Schedules.Remove(currentSchedule);
                }

                return delete.Code;
            }

            return ResponseCode.ServerException;
        }

        /// <summary>
        /// Builds the full URL locally through Utility, with no server call.
        /// </summary>
        public string GetNumberListUrlLong()
        {
            return Utility.GetNumberListUrl(this);
        }

        /// <summary>
        /// Asks the server to shorten the long number-list URL. On a null reply it returns null
        /// with ServerException and an empty errorMessage. Otherwise it passes back the reply's
        /// Code, ErrorMessage and ShortUrl as given.
        /// </summary>
        public string GetNumberListUrlShort(out ResponseCode responseCode, out string errorMessage)
        {
            responseCode = ResponseCode.Success;
            errorMessage = string.Empty;

            ReqCreateShortUrl req = new ReqCreateShortUrl();
            req.Url = Utility.GetNumberListUrl(this);

            ResCreateShortUrl resConferenceNumberList = DAL.RequestGetShortUrl(req);

            if (resConferenceNumberList == null)
            {
                responseCode = ResponseCode.ServerException;
                return null;
            }

            responseCode = resConferenceNumberList.Code;
            errorMessage = resConferenceNumberList.ErrorMessage;
            return resConferenceNumberList.ShortUrl;
        }

        public ResponseCode LoadDtmfProfile()
        {
            // Returns Success with no request once both profiles are cached. If only one is set,
            // both are fetched again.
            if (modDtmfProfile != null && partiDtmfProfile != null)
            {
                return ResponseCode.Success;
            }

            ReqConferenceGetDtmfProfile req = new ReqConferenceGetDtmfProfile();
            req.ConferenceId = Id;

            ResConferenceGetDtmfProfile res = DAL.RequestGetDtmfProfile(req);

            // Clears the cache before checking the reply, so a null reply leaves both profiles
            // null and the next call retries.
            modDtmfProfile = null;
            partiDtmfProfile = null;

            if (res == null)
            {
                return ResponseCode.ServerException;
            }

            // Stores whatever profiles the reply carries, whatever its Code, then returns that
            // Code.
            partiDtmfProfile = res.ParticipantProfile;
            modDtmfProfile = res.ModratorProfile;

            return res.Code;
        }

        /// <summary>
        /// Goes through LoadDtmfProfile, so the first call may hit the server. Later calls return
        /// the cached profile. Any code other than Success gives null.
        /// </summary>
        public ConferenceDtmfProfile GetModeratorDtmfProfile()
        {
            if (LoadDtmfProfile() == ResponseCode.Success)
            {
               return modDtmfProfile; 
            }

            return null;
        }

        /// <summary>
        /// Same path as GetModeratorDtmfProfile, returning the participant profile from the shared
        /// cache instead.
        /// </summary>
        public ConferenceDtmfProfile GetParticipantDtmfProfile()
        {
            if (LoadDtmfProfile() == ResponseCode.Success)
            {
                return partiDtmfProfile;
            }

            return null;
        }

        #region LiveConference
        /// <summary>
        /// Registers this conference for live notifications, passing the caller's handlers on to
        /// DAL.Register. Success and LiveNotFound are both accepted. Any other code, or a null
        /// reply, returns null with code and subscribeCode left at ServerException and an empty
        /// participant list. An accepted reply stores the registrationId, which enables the live
        /// commands below even when no conference is running.
        /// </summary>
        public ConferenceLiveDetail StartLiveView(Dictionary<Type, Action<object>> notificationHandler, Action<object> serverFailerHandler, out ResponseCode code, out ResponseCode subscribeCode, out List<ConferenceLiveParticipant> participants)
        {
            code = ResponseCode.ServerException;
            subscribeCode = ResponseCode.ServerException;
            participants = new List<ConferenceLiveParticipant>();
            ResConfRegister response = DAL.Register(this.Id, serverFailerHandler, notificationHandler);

            if (response == null || (response.Code != ResponseCode.Success && response.Code != ResponseCode.LiveNotFound))
            {
                return null;
            }
            code = response.Code;

            this.registrationId = response.RegistrationId;

            // Subscribes for participant states only when the server reports a running conference.
            // If the subscribe reply is null, subscribeCode stays ServerException and participants
            // stays empty.
            if (response.RunningConference != null)
            {
                ResConfSubscribe resConfSubscribe = DAL.SubscribeConference(this.registrationId);
                if (resConfSubscribe != null)
                {
                    subscribeCode = resConfSubscribe.Code;
                    // A null participant list from the server is replaced with the empty list
                    // created above, so callers never get null here.
                    participants = resConfSubscribe.Participants == null ? participants : resConfSubscribe.Participants;
                }
            }
            else
            {
                subscribeCode = ResponseCode.LiveNotFound;
            }


            return response.RunningConference;
        }

        /// <summary>
        /// This relies on StartLiveView having set registrationId first. A missing response returns
        /// null with ServerException, and the participant list may be null.
        /// </summary>
        public List<ConferenceLiveParticipant> StartRecevingParticipantLiveState(out ResponseCode responseCode)
        {
            responseCode = ResponseCode.ServerException;
            // Sends registrationId as it stands, with no blank check, unlike the other live
            // methods.
            ResConfSubscribe resConfSubscribe = DAL.SubscribeConference(this.registrationId);
            if (resConfSubscribe == null)
            {
                return null;
            }
            responseCode = resConfSubscribe.Code;
            return resConfSubscribe.Participants;
        }

        /// <summary>
        /// Unregisters only when a registration exists. The registration is cleared only on
        /// Success. On any other outcome it is kept and null is returned, so the caller cannot tell
        /// failure from not being registered.
        /// </summary>
        public RespBaseV11 StopRecevingConferenceLiveStates()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                RespBaseV11 response = DAL.UnRegiser(this.registrationId);
                if (response != null && response.Code == ResponseCode.Success)
                {
                    registrationId = string.Empty;
                    return response;
                }
            }

            return null;
        }

        /// <summary>
        /// Each live command below follows the same pattern: null when not registered, otherwise
        /// the DAL reply as is, which may itself be null. None of them passes a conference id or
        /// the registrationId.
        /// </summary>
        public RespBaseV11 LockRunningConference()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceLock();
            }

            return null;
        }

        public RespBaseV11 UnLockRunningConfernce()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceUnLock();
            }

            return null;
        }

        public RespBaseV11 MuteAllParticipant()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceMuteAll();
            }

            return null;
        }

        public RespBaseV11 UnMuteAllParticipant()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceUnMuteAll();
            }

            return null;
        }

        public RespBaseV11 LectureModeStart()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestLectureModeStart();
            }

            return null;
        }

        public RespBaseV11 LectureModeStop()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestLectureModeStop();
            }

            return null;
        }

        public RespBaseV11 HoldAllParticipant()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceHoldAll();
            }

            return null;
        }

        public RespBaseV11 UnHoldAllParticipant()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceUnHoldAll();
            }

            return null;
        }

        public RespBaseV11 StartRecording()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceRecordingStart();
            }

            return null;
        }

        public RespBaseV11 StopRecording()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceRecordingStop();
            }


            return null;
        }

        public RespBaseV11 StopRunningConference()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestConferenceStop();
            }

            return null;
        }

        /// <summary>
        /// participantId goes to the DAL unchecked. Only the registration is tested here.
        /// </summary>
        public RespBaseV11 MuteParticipant(string participantId)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestPaticipantMute(participantId);
            }

            return null;
        }

        public RespBaseV11 UnMuteParticipant(string participantId)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestPaticipantUnMute(participantId);
            }

            return null;
        }

        public RespBaseV11 HoldParticipant(string participantId)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestPaticipantHold(participantId);
            }

            return null;
        }

        public RespBaseV11 UnHoldParticipant(string participantId)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestPaticipantUnHold(participantId);
            }

            return null;
        }

        public RespBaseV11 DropParticipant(string participantId)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestPaticipantDrop(participantId);
            }

            return null;
        }

        /// <summary>
        /// Passes the participant's CallId as well as the participant itself, so participant must
        /// be non-null when registered.
        /// </summary>
        public RespBaseV11 ReNameParticipant(ConferenceLiveParticipant participant, string name)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestPaticipantRename(participant.CallId, participant, name);
            }

            return null;
        }

        public RespBaseV11 OpratorAssistanceParticipant(string participantId)
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                return DAL.RequestPaticipantOpratorAssistence(participantId);
            }

            return null;
        }

        #endregion LiveConference

        #region DTMF


        /// <summary>
        /// Always requests fresh profiles and hands them back through the out parameters. The cache
        /// used by LoadDtmfProfile is neither read nor updated. Both outs are null on a null reply.
        /// </summary>
        public ResponseCode GetConferenceDtmfProfile(out ConferenceDtmfProfile moderatorDtmfProfile, out ConferenceDtmfProfile participantDtmfProfile)
        {
            ReqConferenceGetDtmfProfile req = new ReqConferenceGetDtmfProfile();
            req.ConferenceId = this.Id;

            ResConferenceGetDtmfProfile res = DAL.RequestGetDtmfProfile(req);

            participantDtmfProfile = null;
            moderatorDtmfProfile = null;

            if (res == null)
            {
                return ResponseCode.ServerException;
            }

            participantDtmfProfile = res.ParticipantProfile;
            moderatorDtmfProfile = res.ModratorProfile;

            return res.Code;
        }

        #endregion DTMF

        #region ConferenceSettings
        /// <summary>
        /// On Success, copies only the live-adjustable subset into Settings, plus RoomSize and
        /// Duration. AutoRecord, WaitForModerator and the remaining settings are left as they were,
        /// and Settings must be non-null for this copy. The reply is returned whatever its Code.
        /// </summary>
        public ResConfSettingsGet GetRunningConferenceSettigns()
        {
            if (!string.IsNullOrWhiteSpace(registrationId))
            {
                ResConfSettingsGet response = DAL.RequestRunningConferenceSettingGet();
                if (response != null && response.Code == ResponseCode.Success)
                {
                    this.Settings.CloseOnModeratorExit = response.CloseOnModeratorExit;
                    this.Settings.Dialout = response.Dialout;
                    this.Settings.EnterTone = response.EnterTone;
                    this.Settings.ExitTone = response.ExitTone;
                    this.Settings.LectureMode = response.LectureMode;
                    this.Settings.RollCall = response.RollCall;
                    this.Settings.RollCallNameOnEntry = response.RollCallNameOnEntry;
                    this.Settings.RollCallNameOnExit = response.RollCallNameOnExit;
                    this.Settings.PlayParticipantCount = response.PlayParticipantCount;
                    this.RoomSize = response.RoomSize;
                    this.Duration = response.Duration;
                }
                return response;
            }

            return null;
        }

        /// <summary>
        /// Unlike the live commands, this does not check registrationId. On Success it mirrors the
        /// same subset of fields from req into Settings, which must be non-null, and only then maps
        /// a null reply to ServerException.
        /// </summary>
        public ResponseCode SetRunningConferenceSettings(ReqConfSettingsEdit req)
        {
            RespBaseV11 response = DAL.RequestRunningConferenceSettingChange(req);

            if (response != null && response.Code == ResponseCode.Success)
            {
                this.Settings.CloseOnModeratorExit = req.CloseOnModeratorExit;
                this.Settings.Dialout = req.Dialout;
                this.Settings.EnterTone = req.EnterTone;
                this.Settings.ExitTone = req.ExitTone;
                this.Settings.LectureMode = req.LectureMode;
                this.Settings.RollCall = req.RollCall;
                this.Settings.RollCallNameOnEntry = req.RollCallNameOnEntry;
                this.Settings.RollCallNameOnExit = req.RollCallNameOnExit;
                this.Settings.PlayParticipantCount = req.PlayParticipantCount;
            }
            
            if (response == null)
            {
                return ResponseCode.ServerException;
            }

            return response.Code;
        }
        #endregion

        public ResponseCode SendEmailInvite(List<string> emails, DateTime startTime, int duration)
        {
            ReqConferenceEmailInvite req = new ReqConferenceEmailInvite();
            req.ConferenceId = this.Id;
            req.ToEmailIds = emails;
            // DateTime.ToUniversalTime leaves a Utc value unchanged and treats Local or
            // Unspecified values as local time before converting.
            req.StartTime = startTime.ToUniversalTime();
            req.Duration = duration;

            ResConferenceEmailInvite sendMail = DAL.RequestConferenceEmailInvite(req);

            if (sendMail != null)
            {
                return sendMail.Code;
            }

            return ResponseCode.ServerException;
        }

        /// <summary>
        /// Sends the gate-open request without a registration check or conference id. A null reply
        /// maps to ServerException.
        /// </summary>
        public ResponseCode OpenParticipantGate()
        {
            var response = DAL.RequestConferenceParticipantGateOpen();
            if(response!=null)
             return   response.Code;
            return ResponseCode.ServerException;
        }

    }
}
