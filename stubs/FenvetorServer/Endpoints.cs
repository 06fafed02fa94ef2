// Stand-in for the conferencing/PBX server: the 35 /v11/Request/<Name> calls that the app's DAL
// makes, answered from the in-memory state with the 003 contract classes themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Selvabex.Fenvetor.PublicApi.Contracts;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;

namespace FenvetorServer
{
    internal sealed class Endpoints
    {
        public const string AnonymousAuthToken = "ANONYMOUS_AUTH_TOKEN";

        /// <summary>What a call needs besides a valid sign-in.</summary>
        enum Needs { Nothing, Conferencing, Recording, Pbx, AnonymousToken }

        sealed class Route
        {
            public Type Req;
            public Type Res; // null: the answer is raw bytes
            public Needs Needs;
            public bool AllowExpired;
            public Func<ReqBaseV11, UserRecord, RespBaseV11, ResponseCode> Run;
            public Func<ReqBaseV11, UserRecord, byte[]> Raw;
        }

        internal sealed class Answer
        {
            public byte[] Body;
            public string ContentType;
            public string Summary;
        }

        readonly ServerData data;
        readonly string baseUrl;
        readonly Dictionary<string, Route> routes = new Dictionary<string, Route>();
        readonly Random random = new Random();

        public Endpoints(ServerData data, string baseUrl)
        {
            this.data = data;
            this.baseUrl = baseUrl;

            // Sign-in and user
            Add<ReqUserAuthenticate, ResUserAuthenticate>(Needs.Nothing, UserAuthenticate, allowExpired: true);
            Add<ReqUserChangePassword, ResUserChangePassword>(Needs.Nothing, UserChangePassword, allowExpired: true);
            Add<ReqCreateShortUrl, ResCreateShortUrl>(Needs.Nothing, CreateShortUrl);
            // Conferencing
            // The app reads these two at every start-up, for users without conferencing too.
            Add<ReqUserGetUpcomingConferences, ResUserGetUpcomingConferences>(Needs.Nothing, UserGetUpcomingConferences);
            Add<ReqUserGetConferenceSettings, ResUserGetConferenceSettings>(Needs.Nothing, UserGetConferenceSettings);
            Add<ReqUserSetConferenceSettings, ResUserSetConferenceSettings>(Needs.Conferencing, UserSetConferenceSettings);
            Add<ReqUserGetConferenceContactGroups, ResUserGetConferenceContactGroups>(Needs.Conferencing, UserGetConferenceContactGroups);
            Add<ReqUserSetConferenceContactGroups, ResUserSetConferenceContactGroups>(Needs.Conferencing, UserSetConferenceContactGroups);
            Add<ReqUserUpdateConferenceContactGroups, ResUserUpdateConferenceContactGroups>(Needs.Conferencing, UserUpdateConferenceContactGroups);
            Add<ReqConferenceCreate, ResConferenceCreate>(Needs.Conferencing, ConferenceCreate);
            Add<ReqConferenceEdit, ResConferenceEdit>(Needs.Conferencing, ConferenceEdit);
            Add<ReqConferenceDelete, ResConferenceDelete>(Needs.Conferencing, ConferenceDelete);
            Add<ReqConferenceScheduleEdit, ResConferenceScheduleEdit>(Needs.Conferencing, ConferenceScheduleEdit);
            Add<ReqConferenceScheduleDelete, ResConferenceScheduleDelete>(Needs.Conferencing, ConferenceScheduleDelete);
            Add<ReqConferenceGenerateNewPins, ResConferenceGenerateNewPins>(Needs.Conferencing, ConferenceGenerateNewPins);
            Add<ReqConferenceGetNumberList, ResConferenceGetNumberList>(Needs.Conferencing, ConferenceGetNumberList);
            Add<ReqConferenceGetNumberListByPinAnonymous, ResConferenceGetNumberListByPinAnonymous>(Needs.AnonymousToken, ConferenceGetNumberListByPinAnonymous);
            Add<ReqConferenceGetDtmfProfile, ResConferenceGetDtmfProfile>(Needs.Conferencing, ConferenceGetDtmfProfile);
            Add<ReqConferenceGetDtmfProfileByPinAnonymous, ResConferenceGetDtmfProfileByPinAnonymous>(Needs.AnonymousToken, ConferenceGetDtmfProfileByPinAnonymous);
            Add<ReqConferenceDialout, ResConferenceDialout>(Needs.Conferencing, ConferenceDialout);
            Add<ReqConferenceGetDetails, ResConferenceGetDetails>(Needs.Conferencing, ConferenceGetDetails);
            Add<ReqUserGetConferenceCdrByDateRange, ResUserGetConferenceCdrByDateRange>(Needs.Conferencing, UserGetConferenceCdrByDateRange);
            Add<ReqUserGetConferenceRecordingCdrByDateRange, ResUserGetConferenceRecordingCdrByDateRange>(Needs.Recording, UserGetConferenceRecordingCdrByDateRange);
            AddRaw<ReqConferenceRecordingGetMp3Raw>(Needs.Recording, (r, u) => u.ConferenceRecordings.FirstOrDefault(x => x.Cdr != null && x.Cdr.Id == r.RecordingId)?.File);
            // PBX
            Add<ReqUserGetPbxCallCdrByDateRange, ResUserGetPbxCallCdrByDateRange>(Needs.Pbx, UserGetPbxCallCdrByDateRange);
            Add<ReqUserGetPbxCallRecordingCdrByDateRange, ResUserGetPbxCallRecordingCdrByDateRange>(Needs.Pbx, UserGetPbxCallRecordingCdrByDateRange);
            AddRaw<ReqPbxCallRecordingGetMp3Raw>(Needs.Pbx, (r, u) => u.PbxCallRecordings.FirstOrDefault(x => x.Cdr != null && x.Cdr.Id == r.CallRecordingId)?.File);
            Add<ReqUserGetPbxVoiceMailCdrByDateRange, ResUserGetPbxVoiceMailCdrByDateRange>(Needs.Pbx, UserGetPbxVoiceMailCdrByDateRange);
            AddRaw<ReqPbxVoiceMailGetMp3Raw>(Needs.Pbx, (r, u) => u.VoiceMails.FirstOrDefault(x => x.Cdr != null && x.Cdr.Id == r.VoiceMailId)?.File);
            Add<ReqUserGetPbxSettings, ResUserGetPbxSettings>(Needs.Pbx, UserGetPbxSettings);
            Add<ReqUserSetPbxSettings, ResUserSetPbxSettings>(Needs.Pbx, UserSetPbxSettings);
            Add<ReqUserGetSipDetail, ResUserGetSipDetail>(Needs.Pbx, (r, u, res) => { res.SipDetail = u.SipDetail; return ResponseCode.Ok; });
            Add<ReqUserResetPbxPassword, ResUserResetPbxPassword>(Needs.Pbx, UserResetPbxPassword);
            Add<ReqUserGetPbxExtension, ResUserGetPbxExtension>(Needs.Pbx, UserGetPbxExtension);
            Add<ReqUserGetACD, ResUserGetACD>(Needs.Pbx, (r, u, res) => { res.ACDs = u.Acds; return ResponseCode.Ok; });
        }

        static string NameOf(Type req)
        {
            return req.Name.Substring(3); // ReqX -> X
        }

        void Add<TReq, TRes>(Needs needs, Func<TReq, UserRecord, TRes, ResponseCode> run, bool allowExpired = false)
            where TReq : ReqBaseV11 where TRes : RespBaseV11
        {
            routes[NameOf(typeof(TReq))] = new Route
            {
                Req = typeof(TReq), Res = typeof(TRes), Needs = needs, AllowExpired = allowExpired,
                Run = (req, user, res) => run((TReq)req, user, (TRes)res)
            };
        }

        void AddRaw<TReq>(Needs needs, Func<TReq, UserRecord, byte[]> raw) where TReq : ReqBaseV11
        {
            routes[NameOf(typeof(TReq))] = new Route { Req = typeof(TReq), Needs = needs, Raw = (req, user) => raw((TReq)req, user) };
        }

        /// <summary>Answers one call; null when the name is not a known call.</summary>
        public Answer Handle(string name, byte[] body, bool zip)
        {
            Route route;
            if (!routes.TryGetValue(name, out route))
            {
                return null;
            }
            ReqBaseV11 req = (ReqBaseV11)(zip ? WebRequestHelper.Decompress(route.Req, body) : WebRequestHelper.XmlDeserialize(route.Req, body));
            UserRecord user;
            ResponseCode code = Authenticate(req, route, out user);
            string who = user != null ? user.LoginEmail : (req.LoginCode ?? "");

            if (route.Raw != null)
            {
                // The app copies the body into <id>.mp3 without looking at it, and an HTTP error
                // would end its download thread, so a refusal is an empty body.
                byte[] bytes = code == ResponseCode.Ok ? route.Raw(req, user) : null;
                return new Answer { Body = bytes ?? new byte[0], ContentType = "audio/mpeg", Summary = who + " -> " + (bytes == null ? "no file (" + code + ")" : bytes.Length + " bytes") };
            }

            RespBaseV11 res = (RespBaseV11)Activator.CreateInstance(route.Res);
            res.Version = "11";
            if (code == ResponseCode.Ok || (code == ResponseCode.LoginPasswordExpired && route.AllowExpired))
            {
                try
                {
                    code = route.Run(req, user, res);
                }
                catch (Exception ex)
                {
                    code = ResponseCode.SystemInternalError;
                    res.ErrorMessage = ex.Message;
                }
            }
            res.Code = code;
            if (code != ResponseCode.Ok && res.ErrorMessage == null)
            {
                res.ErrorMessage = code.ToString();
            }
            byte[] reply = zip ? WebRequestHelper.Compress(res) : WebRequestHelper.XmlSerialize(res);
            return new Answer { Body = reply, ContentType = zip ? "application/zip" : "text/xml", Summary = who + " -> " + code };
        }

        ResponseCode Authenticate(ReqBaseV11 req, Route route, out UserRecord user)
        {
            user = null;
            if (route.Needs == Needs.AnonymousToken)
            {
                PropertyInfo p = route.Req.GetProperty("AnonymousAuthToken");
                return (p.GetValue(req) as string) == AnonymousAuthToken ? ResponseCode.Ok : ResponseCode.AuthenticationError;
            }
            string login = (req.LoginCode ?? "").Trim();
            UserRecord found = data.Users.FirstOrDefault(u => string.Equals((u.LoginEmail ?? "").Trim(), login, StringComparison.OrdinalIgnoreCase));
            if (found == null || login.Length == 0 || !string.Equals(found.PasswordMd5, (req.PasswordMD5 ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return ResponseCode.AuthenticationError;
            }
            user = found;
            if (found.PasswordExpired)
            {
                return ResponseCode.LoginPasswordExpired;
            }
            switch (route.Needs)
            {
                case Needs.Conferencing:
                    return found.User.ConferencingAllowed ? ResponseCode.Ok : ResponseCode.AuthorizationError;
                case Needs.Recording:
                    if (!found.User.ConferencingAllowed) return ResponseCode.AuthorizationError;
                    return found.User.ConferencingRecordingDisallowed ? ResponseCode.ConfRecordingNotAllowed : ResponseCode.Ok;
                case Needs.Pbx:
                    return found.User.PbxAllowed ? ResponseCode.Ok : ResponseCode.AuthorizationError;
                default:
                    return ResponseCode.Ok;
            }
        }

        // ---- helpers ----

        internal static DateTime Utc(DateTime dt)
        {
            if (dt.Kind == DateTimeKind.Local) return dt.ToUniversalTime();
            if (dt.Kind == DateTimeKind.Unspecified) return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
            return dt;
        }

        static T Clone<T>(T o) where T : class
        {
            return o == null ? null : (T)WebRequestHelper.XmlDeserialize(typeof(T), WebRequestHelper.XmlSerialize(o));
        }

        string Digits(int count)
        {
            char[] c = new char[count];
            c[0] = (char)('1' + random.Next(9));
            for (int i = 1; i < count; i++) c[i] = (char)('0' + random.Next(10));
            return new string(c);
        }

        IEnumerable<Conference> AllConferences()
        {
            return data.Users.SelectMany(u => u.Conferences);
        }

        /// <summary>A 6-digit PIN that no conference uses yet (as moderator or participant PIN).</summary>
        string NewPin()
        {
            while (true)
            {
                string pin = Digits(6);
                if (!AllConferences().Any(c => c.ModeratorPin == pin || c.ParticipantPin == pin)) return pin;
            }
        }

        string NewConferenceId()
        {
            int max = 1000;
            foreach (Conference c in AllConferences())
            {
                int n;
                if (int.TryParse(c.Id, out n) && n > max) max = n;
            }
            return (max + 1).ToString();
        }

        static Conference Find(UserRecord u, string conferenceId)
        {
            return u.Conferences.FirstOrDefault(c => c.Id == conferenceId);
        }

        Conference FindByPin(string pin, out UserRecord owner)
        {
            owner = null;
            pin = (pin ?? "").Trim().TrimEnd('#');
            foreach (UserRecord u in data.Users)
            {
                Conference c = u.Conferences.FirstOrDefault(x => pin.Length > 0 && (x.ParticipantPin == pin || x.ModeratorPin == pin));
                if (c != null)
                {
                    owner = u;
                    return c;
                }
            }
            return null;
        }

        static ConferenceNumberList NumberListOf(UserRecord u, Conference c)
        {
            return c.NumberList ?? u.NumberList;
        }

        static List<ConferenceSchedule> MakeSchedules(Conference c, List<DateTime> starts)
        {
            List<ConferenceSchedule> list = new List<ConferenceSchedule>();
            if (starts == null) return list;
            for (int i = 0; i < starts.Count; i++)
            {
                list.Add(new ConferenceSchedule
                {
                    Id = c.Id + "-" + (i + 1), Name = c.Name, StartTime = Utc(starts[i]), Duration = c.Duration,
                    Users = c.Participants == null ? null : new List<ConferenceParticipant>(c.Participants)
                });
            }
            return list;
        }

        static bool IsUpcoming(Conference c, DateTime now)
        {
            if (c.RoomType == ConferenceRoomType.ReservationLess) return true;
            if (c.Recurring && c.Schedules != null && c.Schedules.Count > 0)
                return c.Schedules.Any(s => Utc(s.StartTime).AddMinutes(s.Duration) > now);
            return Utc(c.StartTime).AddMinutes(c.Duration) > now;
        }

        /// <summary>
        /// Records that start inside [from, to]. When there are none and none older either, the
        /// answer is NoLogsAvaiable (the app then stops asking for more).
        /// </summary>
        static ResponseCode InRange<T>(List<T> all, Func<T, DateTime> start, DateTime from, DateTime to, out List<T> result)
        {
            from = Utc(from);
            to = Utc(to);
            result = null;
            if (to < from) return ResponseCode.InvalidDataOrArgument;
            result = all.Where(x => Utc(start(x)) >= from && Utc(start(x)) <= to).OrderByDescending(x => Utc(start(x))).ToList();
            if (result.Count == 0 && !all.Any(x => Utc(start(x)) < from)) return ResponseCode.NoLogsAvaiable;
            return ResponseCode.Ok;
        }

        static string ContactId(ConferenceParticipant c)
        {
            return c.DialOutNumber + "#" + c.DialOutExtn;
        }

        public string ResolveShortUrl(string code)
        {
            return data.ShortUrls.FirstOrDefault(s => s.Code == code)?.Url;
        }

        // ---- sign-in and user ----

        ResponseCode UserAuthenticate(ReqUserAuthenticate r, UserRecord u, ResUserAuthenticate res)
        {
            res.User = u.User;
            res.ServerTimeUtc = DateTime.UtcNow;
            return u.PasswordExpired ? ResponseCode.LoginPasswordExpired : ResponseCode.Ok;
        }

        ResponseCode UserChangePassword(ReqUserChangePassword r, UserRecord u, ResUserChangePassword res)
        {
            if (string.IsNullOrWhiteSpace(r.Password)) return ResponseCode.InvalidDataOrArgument;
            u.PasswordMd5 = ServerData.Md5(r.Password.Trim());
            u.PasswordExpired = false;
            return ResponseCode.Ok;
        }

        ResponseCode CreateShortUrl(ReqCreateShortUrl r, UserRecord u, ResCreateShortUrl res)
        {
            if (string.IsNullOrWhiteSpace(r.Url)) return ResponseCode.InvalidDataOrArgument;
            ShortUrl s = data.ShortUrls.FirstOrDefault(x => x.Url == r.Url);
            if (s == null)
            {
                const string alphabet = "abcdefghijkmnpqrstuvwxyz23456789";
                string code;
                do
                {
                    char[] c = new char[6];
                    for (int i = 0; i < c.Length; i++) c[i] = alphabet[random.Next(alphabet.Length)];
                    code = new string(c);
                } while (data.ShortUrls.Any(x => x.Code == code));
                s = new ShortUrl { Code = code, Url = r.Url };
                data.ShortUrls.Add(s);
            }
            res.ShortUrl = baseUrl + "s/" + s.Code;
            return ResponseCode.Ok;
        }

        // ---- conferencing: user settings and contacts ----

        ResponseCode UserGetUpcomingConferences(ReqUserGetUpcomingConferences r, UserRecord u, ResUserGetUpcomingConferences res)
        {
            DateTime now = DateTime.UtcNow;
            res.Conferences = u.Conferences.Where(c => IsUpcoming(c, now))
                .OrderBy(c => c.RoomType == ConferenceRoomType.ReservationLess ? 0 : 1)
                .ThenBy(c => Utc(c.StartTime)).ToList();
            return ResponseCode.Ok;
        }

        ResponseCode UserGetConferenceSettings(ReqUserGetConferenceSettings r, UserRecord u, ResUserGetConferenceSettings res)
        {
            res.Settings = u.ConferenceSettings;
            res.ConferenceRoomSize = u.ConferenceRoomSize;
            res.ManageConferenceAutoRecordAllowed = u.ManageConferenceAutoRecordAllowed;
            res.MailSettings = u.MailSettings;
            return ResponseCode.Ok;
        }

        ResponseCode UserSetConferenceSettings(ReqUserSetConferenceSettings r, UserRecord u, ResUserSetConferenceSettings res)
        {
            ConferenceSettings s = u.ConferenceSettings;
            if (r.AutoRecord != s.AutoRecord && !u.ManageConferenceAutoRecordAllowed) return ResponseCode.ConfRecordingNotAllowed;
            s.EnterTone = r.EnterTone;
            s.ExitTone = r.ExitTone;
            s.Dialout = r.Dialout;
            s.WaitForModerator = r.WaitForModerator;
            s.CloseOnModeratorExit = r.CloseOnModeratorExit;
            s.AutoRecord = r.AutoRecord;
            s.RollCall = r.RollCall;
            s.RollCallNameOnEntry = r.RollCallNameOnEntry;
            s.RollCallNameOnExit = r.RollCallNameOnExit;
            s.LectureMode = r.LectureMode;
            s.PlayParticipantCount = r.PlayParticipantCountMessage;
            if (r.MailSettings != null) u.MailSettings = r.MailSettings;
            return ResponseCode.Ok;
        }

        ResponseCode UserGetConferenceContactGroups(ReqUserGetConferenceContactGroups r, UserRecord u, ResUserGetConferenceContactGroups res)
        {
            res.Contacts = u.Contacts;
            res.Groups = u.Groups;
            return ResponseCode.Ok;
        }

        ResponseCode UserSetConferenceContactGroups(ReqUserSetConferenceContactGroups r, UserRecord u, ResUserSetConferenceContactGroups res)
        {
            if (r.Groups != null && r.Groups.Any(g => string.IsNullOrWhiteSpace(g.Name))) return ResponseCode.InvalidDataOrArgument;
            u.Contacts = r.Contacts ?? new List<ConferenceParticipant>();
            u.Groups = r.Groups ?? new List<ConferenceContactGroup>();
            return ResponseCode.Ok;
        }

        ResponseCode UserUpdateConferenceContactGroups(ReqUserUpdateConferenceContactGroups r, UserRecord u, ResUserUpdateConferenceContactGroups res)
        {
            if (r.NewGroups != null && r.NewGroups.Any(g => string.IsNullOrWhiteSpace(g.Name))) return ResponseCode.InvalidDataOrArgument;
            if (r.DeletedContacts != null)
            {
                HashSet<string> gone = new HashSet<string>(r.DeletedContacts.Select(ContactId));
                u.Contacts.RemoveAll(c => gone.Contains(ContactId(c)));
            }
            if (r.DeletedGroupNames != null)
            {
                u.Groups.RemoveAll(g => r.DeletedGroupNames.Any(n => string.Equals(n, g.Name, StringComparison.OrdinalIgnoreCase)));
            }
            if (r.NewContacts != null)
            {
                foreach (ConferenceParticipant c in r.NewContacts)
                {
                    u.Contacts.RemoveAll(x => ContactId(x) == ContactId(c));
                    u.Contacts.Add(c);
                }
            }
            if (r.NewGroups != null)
            {
                foreach (ConferenceContactGroup g in r.NewGroups)
                {
                    u.Groups.RemoveAll(x => string.Equals(x.Name, g.Name, StringComparison.OrdinalIgnoreCase));
                    u.Groups.Add(g);
                }
            }
            return ResponseCode.Ok;
        }

        // ---- conferencing: conferences ----

        ResponseCode ConferenceCreate(ReqConferenceCreate r, UserRecord u, ResConferenceCreate res)
        {
            if (!u.User.ReservedConferencingAllowed) return ResponseCode.ReservedConferencingNotAllowed;
            if (string.IsNullOrWhiteSpace(r.Name) || r.Duration <= 0) return ResponseCode.InvalidDataOrArgument;
            DateTime start = Utc(r.StarTTime);
            if (!r.Recurring && start.AddMinutes(r.Duration) < DateTime.UtcNow) return ResponseCode.ConferenceInPastTime;
            Conference c = new Conference
            {
                Id = NewConferenceId(),
                UserId = u.User.Id,
                AccountId = u.User.AccountId,
                Name = r.Name,
                ConfirmationCode = Digits(8),
                RoomType = ConferenceRoomType.Reserved,
                EntryType = r.EntryType,
                Recurring = r.Recurring,
                RecurrenceInfo = r.RecurrenceInfo,
                RecurrenceString = r.RecurrenceString,
                StartTime = start,
                Duration = r.Duration,
                RoomSize = r.RoomSize > 0 ? r.RoomSize : u.ConferenceRoomSize,
                ModeratorPin = NewPin(),
                Settings = r.Settings ?? Clone(u.ConferenceSettings),
                AutoMailSettings = r.MailSettings,
                AutoDialoutSettings = r.AutoDialoutSettings,
                Participants = r.ConferenceUsers ?? new List<ConferenceParticipant>(),
            };
            c.ParticipantPin = NewPinOtherThan(c.ModeratorPin);
            c.Schedules = MakeSchedules(c, r.Recurring ? r.Schedules : null);
            u.Conferences.Add(c);
            u.Invites.Add(new InviteRecord { ConferenceId = c.Id, Sms = r.SendInviteSms, Mail = r.SendInviteMail });
            res.ConferenceId = c.Id;
            res.ConfirmationCode = c.ConfirmationCode;
            res.ModeratorPin = c.ModeratorPin;
            res.ParticipantPin = c.ParticipantPin;
            res.Conference = c;
            return ResponseCode.Ok;
        }

        string NewPinOtherThan(string pin)
        {
            string p;
            do { p = NewPin(); } while (p == pin);
            return p;
        }

        ResponseCode ConferenceEdit(ReqConferenceEdit r, UserRecord u, ResConferenceEdit res)
        {
            Conference c = Find(u, r.ConferenceId);
            if (c == null) return ResponseCode.ConfNotFound;
            if (string.IsNullOrWhiteSpace(r.Name)) return ResponseCode.InvalidDataOrArgument;
            if (c.RoomType == ConferenceRoomType.Reserved)
            {
                if (r.Duration <= 0) return ResponseCode.InvalidDataOrArgument;
                DateTime start = Utc(r.StartTime);
                if (!r.Recurring && start.AddMinutes(r.Duration) < DateTime.UtcNow) return ResponseCode.ConferenceInPastTime;
                c.StartTime = start;
                c.Duration = r.Duration;
            }
            c.Name = r.Name;
            if (r.RoomSize > 0) c.RoomSize = r.RoomSize;
            if (r.Settings != null) c.Settings = r.Settings;
            if (r.MailSettings != null) c.AutoMailSettings = r.MailSettings;
            c.AutoDialoutSettings = r.AutoDialoutSettings;
            c.Participants = r.ConferenceUsers ?? new List<ConferenceParticipant>();
            c.Recurring = r.Recurring;
            c.RecurrenceInfo = r.RecurrenceInfo;
            c.RecurrenceString = r.RecurrenceString;
            if (r.Schedules != null) c.Schedules = MakeSchedules(c, r.Schedules);
            u.Invites.Add(new InviteRecord { ConferenceId = c.Id, Sms = r.SendInviteSms, Mail = r.SendInviteMail });
            res.Conference = c;
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceDelete(ReqConferenceDelete r, UserRecord u, ResConferenceDelete res)
        {
            return u.Conferences.RemoveAll(c => c.Id == r.ConferenceId) > 0 ? ResponseCode.Ok : ResponseCode.ConfNotFound;
        }

        ResponseCode ConferenceScheduleEdit(ReqConferenceScheduleEdit r, UserRecord u, ResConferenceScheduleEdit res)
        {
            Conference c = Find(u, r.ConferenceId);
            ConferenceSchedule s = c?.Schedules?.FirstOrDefault(x => x.Id == r.ScheduleId);
            if (s == null) return ResponseCode.ConfNotFound;
            if (r.Duration <= 0) return ResponseCode.InvalidDataOrArgument;
            if (!string.IsNullOrWhiteSpace(r.Name)) s.Name = r.Name;
            s.StartTime = Utc(r.StartTime);
            s.Duration = r.Duration;
            if (r.ConferenceUsers != null) s.Users = r.ConferenceUsers;
            u.Invites.Add(new InviteRecord { ConferenceId = c.Id, ScheduleId = s.Id, Sms = r.SendInviteSms, Mail = r.SendInviteMail });
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceScheduleDelete(ReqConferenceScheduleDelete r, UserRecord u, ResConferenceScheduleDelete res)
        {
            Conference c = Find(u, r.ConferenceId);
            if (c == null || c.Schedules == null) return ResponseCode.ConfNotFound;
            return c.Schedules.RemoveAll(x => x.Id == r.ScheduleId) > 0 ? ResponseCode.Ok : ResponseCode.ConfNotFound;
        }

        ResponseCode ConferenceGenerateNewPins(ReqConferenceGenerateNewPins r, UserRecord u, ResConferenceGenerateNewPins res)
        {
            Conference c = Find(u, r.ConferenceId);
            if (c == null) return ResponseCode.ConfNotFound;
            c.ModeratorPin = NewPin();
            c.ParticipantPin = NewPinOtherThan(c.ModeratorPin);
            res.ModeratorPin = c.ModeratorPin;
            res.ParticipantPin = c.ParticipantPin;
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceGetNumberList(ReqConferenceGetNumberList r, UserRecord u, ResConferenceGetNumberList res)
        {
            Conference c = Find(u, r.ConferenceId);
            if (c == null) return ResponseCode.ConfNotFound;
            res.NumberList = NumberListOf(u, c);
            // XmlSerializer leaves an empty list where the data file has none: the user's then apply.
            res.DefaultNumbers = c.DefaultNumbers != null && c.DefaultNumbers.Count > 0 ? c.DefaultNumbers : u.DefaultNumbers;
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceGetNumberListByPinAnonymous(ReqConferenceGetNumberListByPinAnonymous r, UserRecord none, ResConferenceGetNumberListByPinAnonymous res)
        {
            UserRecord owner;
            Conference c = FindByPin(r.ConferencePin, out owner);
            if (c == null) return ResponseCode.ConfNotFound;
            res.NumberList = NumberListOf(owner, c);
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceGetDtmfProfile(ReqConferenceGetDtmfProfile r, UserRecord u, ResConferenceGetDtmfProfile res)
        {
            Conference c = Find(u, r.ConferenceId);
            if (c == null) return ResponseCode.ConfNotFound;
            res.ParticipantProfile = c.ParticipantDtmfProfile ?? u.ParticipantDtmfProfile;
            res.ModratorProfile = c.ModratorDtmfProfile ?? u.ModeratorDtmfProfile;
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceGetDtmfProfileByPinAnonymous(ReqConferenceGetDtmfProfileByPinAnonymous r, UserRecord none, ResConferenceGetDtmfProfileByPinAnonymous res)
        {
            UserRecord owner;
            Conference c = FindByPin(r.ConferencePin, out owner);
            if (c == null) return ResponseCode.ConfNotFound;
            res.ParticipantProfile = c.ParticipantDtmfProfile ?? owner.ParticipantDtmfProfile;
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceDialout(ReqConferenceDialout r, UserRecord u, ResConferenceDialout res)
        {
            Conference c = Find(u, r.ConferenceId);
            if (c == null) return ResponseCode.ConfNotFound;
            if (r.Contacts == null || r.Contacts.Count == 0 || r.Contacts.Any(x => x == null || string.IsNullOrWhiteSpace(x.DialOutNumber)))
                return ResponseCode.InvalidDataOrArgument;
            u.Dialouts.Add(new DialoutRecord { ConferenceId = c.Id, TimeUtc = DateTime.UtcNow, Contacts = r.Contacts });
            return ResponseCode.Ok;
        }

        ResponseCode ConferenceGetDetails(ReqConferenceGetDetails r, UserRecord u, ResConferenceGetDetails res)
        {
            Conference c = Clone(Find(u, r.ConferenceId));
            if (c == null) return ResponseCode.ConfNotFound;
            c.NumberList = c.NumberList ?? u.NumberList;
            c.DefaultNumbers = c.DefaultNumbers ?? u.DefaultNumbers;
            c.ModratorDtmfProfile = c.ModratorDtmfProfile ?? u.ModeratorDtmfProfile;
            c.ParticipantDtmfProfile = c.ParticipantDtmfProfile ?? u.ParticipantDtmfProfile;
            res.Conference = c;
            return ResponseCode.Ok;
        }

        // ---- logs and recordings ----

        ResponseCode UserGetConferenceCdrByDateRange(ReqUserGetConferenceCdrByDateRange r, UserRecord u, ResUserGetConferenceCdrByDateRange res)
        {
            List<ConferenceCdr> list;
            ResponseCode code = InRange(u.ConferenceCdrs, x => x.StartTime, r.StartDate, r.EndDate, out list);
            res.ConferencesCdrs = list;
            return code;
        }

        ResponseCode UserGetConferenceRecordingCdrByDateRange(ReqUserGetConferenceRecordingCdrByDateRange r, UserRecord u, ResUserGetConferenceRecordingCdrByDateRange res)
        {
            List<ConferenceRecordingCdr> list;
            ResponseCode code = InRange(u.ConferenceRecordings.Select(x => x.Cdr).ToList(), x => x.StartTime, r.StartDate, r.EndDate, out list);
            res.RecordingCdrs = list;
            return code;
        }

        ResponseCode UserGetPbxCallCdrByDateRange(ReqUserGetPbxCallCdrByDateRange r, UserRecord u, ResUserGetPbxCallCdrByDateRange res)
        {
            List<PbxCallCdr> list;
            ResponseCode code = InRange(u.PbxCalls, x => x.StartTime, r.StartDate, r.EndDate, out list);
            res.CallCdrs = list;
            return code;
        }

        ResponseCode UserGetPbxCallRecordingCdrByDateRange(ReqUserGetPbxCallRecordingCdrByDateRange r, UserRecord u, ResUserGetPbxCallRecordingCdrByDateRange res)
        {
            List<PbxCallRecordingCdr> list;
            ResponseCode code = InRange(u.PbxCallRecordings.Select(x => x.Cdr).ToList(), x => x.StartTime, r.StartDate, r.EndDate, out list);
            res.CallRecordingCdrs = list;
            return code;
        }

        ResponseCode UserGetPbxVoiceMailCdrByDateRange(ReqUserGetPbxVoiceMailCdrByDateRange r, UserRecord u, ResUserGetPbxVoiceMailCdrByDateRange res)
        {
            List<PbxVoiceMailCdr> list;
            ResponseCode code = InRange(u.VoiceMails.Select(x => x.Cdr).ToList(), x => x.StartTime, r.StartDate, r.EndDate, out list);
            res.VoiceMailCdrs = list;
            return code;
        }

        // ---- PBX ----

        ResponseCode UserGetPbxSettings(ReqUserGetPbxSettings r, UserRecord u, ResUserGetPbxSettings res)
        {
            ResUserGetPbxSettings s = u.PbxSettings;
            res.ExternalCallingAllowed = s.ExternalCallingAllowed;
            res.ExternalCli = s.ExternalCli;
            res.RecodingSettingsChangeAllowed = s.RecodingSettingsChangeAllowed;
            res.RecordAllInternalCalls = s.RecordAllInternalCalls;
            res.RecordAllExternalCalls = s.RecordAllExternalCalls;
            res.CallForwardingEnabled = s.CallForwardingEnabled;
            res.CallForwardToExtension = s.CallForwardToExtension;
            res.CallForwardToPhoneNumber = s.CallForwardToPhoneNumber;
            res.VoiceMailEmailEnabled = s.VoiceMailEmailEnabled;
            res.RecordingEmailEnabled = s.RecordingEmailEnabled;
            res.CustomVoiceMailMessageEnabled = s.CustomVoiceMailMessageEnabled;
            res.CustomVoiceMailMessageFileName = s.CustomVoiceMailMessageFileName;
            return ResponseCode.Ok;
        }

        ResponseCode UserSetPbxSettings(ReqUserSetPbxSettings r, UserRecord u, ResUserSetPbxSettings res)
        {
            ResUserGetPbxSettings s = u.PbxSettings;
            if (!s.RecodingSettingsChangeAllowed && (r.RecordAllInternalCalls != s.RecordAllInternalCalls || r.RecordAllExternalCalls != s.RecordAllExternalCalls))
                return ResponseCode.AuthorizationError;
            if (r.CallForwardingEnabled)
            {
                string to = (r.CallForwardToPhoneNumber ?? "").Trim();
                if (to.Length == 0) return ResponseCode.InvalidDataOrArgument;
                if (r.CallForwardToExtension && !u.Extensions.Any(x => x.Extension == to)) return ResponseCode.PbxExtensionNotExists;
                if (!r.CallForwardToExtension && !s.ExternalCallingAllowed) return ResponseCode.InvalidDataOrArgument;
            }
            s.RecordAllInternalCalls = r.RecordAllInternalCalls;
            s.RecordAllExternalCalls = r.RecordAllExternalCalls;
            s.CallForwardingEnabled = r.CallForwardingEnabled;
            s.CallForwardToExtension = r.CallForwardToExtension;
            s.CallForwardToPhoneNumber = r.CallForwardToPhoneNumber;
            s.VoiceMailEmailEnabled = r.VoiceMailEmailEnabled;
            s.RecordingEmailEnabled = r.RecordingEmailEnabled;
            s.CustomVoiceMailMessageEnabled = r.CustomVoiceMailMessageEnabled;
            s.CustomVoiceMailMessageFileName = r.CustomVoiceMailMessageFileName;
            return ResponseCode.Ok;
        }

        ResponseCode UserResetPbxPassword(ReqUserResetPbxPassword r, UserRecord u, ResUserResetPbxPassword res)
        {
            const string alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789";
            char[] c = new char[10];
            for (int i = 0; i < c.Length; i++) c[i] = alphabet[random.Next(alphabet.Length)];
            u.SipDetail.Password = new string(c);
            res.Password = u.SipDetail.Password;
            return ResponseCode.Ok;
        }

        /// <summary>
        /// Filters by type (None = all) and search text, sorts, and when Paginate is set answers the
        /// records from StartRecord (0-based) up to, not including, EndRecord. ActualRecords is the
        /// number of matching records before paging.
        /// </summary>
        ResponseCode UserGetPbxExtension(ReqUserGetPbxExtension r, UserRecord u, ResUserGetPbxExtension res)
        {
            IEnumerable<PbxExtension> q = u.Extensions;
            if (r.ExtensionTypeFilter != PbxExtensionFilter.None)
            {
                string type = r.ExtensionTypeFilter.ToString();
                q = q.Where(x => x.Type.ToString() == type);
            }
            string text = (r.SearchText ?? "").Trim();
            if (text.Length > 0)
            {
                Func<string, bool> has = s => s != null && s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                switch (r.SearchField)
                {
                    case PbxAccountExtensionSearchField.Name: q = q.Where(x => has(x.Name)); break;
                    case PbxAccountExtensionSearchField.Extension: q = q.Where(x => has(x.Extension)); break;
                    default: q = q.Where(x => has(x.Name) || has(x.Extension)); break;
                }
            }
            Func<PbxExtension, string> key;
            switch (r.SortField)
            {
                case PbxAccountExtensionSortField.Extension: key = x => x.Extension ?? ""; break;
                case PbxAccountExtensionSortField.OnlineTs: key = x => Utc(x.OnlineTime).ToString("o"); break;
                default: key = x => x.Name ?? ""; break;
            }
            List<PbxExtension> list = (r.SortAsc ? q.OrderBy(key, StringComparer.OrdinalIgnoreCase) : q.OrderByDescending(key, StringComparer.OrdinalIgnoreCase)).ToList();
            res.ActualRecords = list.Count;
            if (r.Paginate)
            {
                int start = Math.Max(0, r.StartRecord);
                list = list.Skip(start).Take(Math.Max(0, r.EndRecord - start)).ToList();
            }
            res.Extensions = list;
            return ResponseCode.Ok;
        }
    }
}
