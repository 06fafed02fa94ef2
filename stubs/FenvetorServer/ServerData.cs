// Stand-in for the conferencing/PBX server: the state it keeps in memory (users and their data),
// read at start from an XML data file written with the 003 contract types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;

namespace FenvetorServer
{
    /// <summary>
    /// Root of the data file. Every date under Users is moved at load by whole days, so that the
    /// day of BaseDateUtc becomes today (UTC); the file's dates are "as if today were BaseDateUtc".
    /// </summary>
    public class ServerData
    {
        public DateTime BaseDateUtc { get; set; }
        public List<UserRecord> Users { get; set; } = new List<UserRecord>();
        public List<ShortUrl> ShortUrls { get; set; } = new List<ShortUrl>();

        public static ServerData Load(string path)
        {
            ServerData data;
            using (FileStream fs = File.OpenRead(path))
            {
                data = (ServerData)new XmlSerializer(typeof(ServerData)).Deserialize(fs);
            }
            if (data.BaseDateUtc != DateTime.MinValue)
            {
                TimeSpan shift = DateTime.UtcNow.Date - data.BaseDateUtc.Date;
                ShiftDates(data.Users, shift);
                data.BaseDateUtc = DateTime.SpecifyKind(DateTime.UtcNow.Date, DateTimeKind.Utc);
            }
            foreach (UserRecord u in data.Users)
            {
                u.FillDefaults();
            }
            return data;
        }

        /// <summary>Lowercase hex MD5 of the ASCII text, as the app computes PasswordMD5.</summary>
        public static string Md5(string text)
        {
            byte[] hash = MD5.HashData(Encoding.ASCII.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>Moves every DateTime found in the object graph (MinValue and MaxValue stay).</summary>
        static void ShiftDates(object o, TimeSpan shift)
        {
            if (o == null || o is string || o is byte[])
            {
                return;
            }
            if (o is IList list)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] is DateTime dt)
                    {
                        list[i] = ShiftDate(dt, shift);
                    }
                    else
                    {
                        ShiftDates(list[i], shift);
                    }
                }
                return;
            }
            Type t = o.GetType();
            if (t.IsPrimitive || t.IsEnum)
            {
                return;
            }
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (p.PropertyType == typeof(DateTime))
                {
                    if (p.CanWrite)
                    {
                        p.SetValue(o, ShiftDate((DateTime)p.GetValue(o), shift));
                    }
                }
                else if (!p.PropertyType.IsValueType)
                {
                    ShiftDates(p.GetValue(o), shift);
                }
            }
        }

        static DateTime ShiftDate(DateTime dt, TimeSpan shift)
        {
            if (dt == DateTime.MinValue || dt == DateTime.MaxValue)
            {
                return dt;
            }
            return Endpoints.Utc(dt).Add(shift);
        }
    }

    /// <summary>One user who can sign in, with all that the server keeps for that user.</summary>
    public class UserRecord
    {
        public string LoginEmail { get; set; }
        /// <summary>Lowercase hex MD5 of the ASCII password.</summary>
        public string PasswordMd5 { get; set; }
        public bool PasswordExpired { get; set; }
        public User User { get; set; }

        public List<Conference> Conferences { get; set; } = new List<Conference>();
        /// <summary>Dial-in numbers of the user's conferences (a conference's own NumberList wins).</summary>
        public ConferenceNumberList NumberList { get; set; }
        public List<ConferenceNumber> DefaultNumbers { get; set; } = new List<ConferenceNumber>();
        public ConferenceDtmfProfile ModeratorDtmfProfile { get; set; }
        public ConferenceDtmfProfile ParticipantDtmfProfile { get; set; }

        public List<ConferenceParticipant> Contacts { get; set; } = new List<ConferenceParticipant>();
        public List<ConferenceContactGroup> Groups { get; set; } = new List<ConferenceContactGroup>();

        public ConferenceSettings ConferenceSettings { get; set; }
        public int ConferenceRoomSize { get; set; }
        public bool ManageConferenceAutoRecordAllowed { get; set; }
        public UserMailSettings MailSettings { get; set; }

        public List<ConferenceCdr> ConferenceCdrs { get; set; } = new List<ConferenceCdr>();
        public List<ConferenceRecording> ConferenceRecordings { get; set; } = new List<ConferenceRecording>();
        public List<PbxCallCdr> PbxCalls { get; set; } = new List<PbxCallCdr>();
        public List<PbxCallRecording> PbxCallRecordings { get; set; } = new List<PbxCallRecording>();
        public List<PbxVoiceMail> VoiceMails { get; set; } = new List<PbxVoiceMail>();

        public List<PbxExtension> Extensions { get; set; } = new List<PbxExtension>();
        public UserSipDetail SipDetail { get; set; }
        /// <summary>The PBX settings, kept in the shape the server answers them (Code/Version unused).</summary>
        public ResUserGetPbxSettings PbxSettings { get; set; }
        public List<ACD> Acds { get; set; } = new List<ACD>();

        /// <summary>Dial-outs the server accepted (not in the sample file; filled at run time).</summary>
        public List<DialoutRecord> Dialouts { get; set; } = new List<DialoutRecord>();
        /// <summary>Invites sent on creating or editing a conference (filled at run time).</summary>
        public List<InviteRecord> Invites { get; set; } = new List<InviteRecord>();

        internal void FillDefaults()
        {
            if (User == null) User = new User();
            if (string.IsNullOrEmpty(User.Email)) User.Email = LoginEmail;
            if (NumberList == null) NumberList = new ConferenceNumberList { Numbers = new List<ConferenceNumber>() };
            if (ConferenceSettings == null) ConferenceSettings = new ConferenceSettings();
            if (MailSettings == null) MailSettings = new UserMailSettings();
            if (SipDetail == null) SipDetail = new UserSipDetail();
            if (PbxSettings == null) PbxSettings = new ResUserGetPbxSettings();
        }
    }

    public class ConferenceRecording
    {
        public ConferenceRecordingCdr Cdr { get; set; }
        /// <summary>The recording's bytes (base64 in the file), answered as they are.</summary>
        public byte[] File { get; set; }
    }

    public class PbxCallRecording
    {
        public PbxCallRecordingCdr Cdr { get; set; }
        public byte[] File { get; set; }
    }

    public class PbxVoiceMail
    {
        public PbxVoiceMailCdr Cdr { get; set; }
        public byte[] File { get; set; }
    }

    public class DialoutRecord
    {
        public string ConferenceId { get; set; }
        public DateTime TimeUtc { get; set; }
        public List<ConferenceParticipant> Contacts { get; set; }
    }

    /// <summary>The invites one create/edit call asked for (SMS and/or e-mail to the participants).</summary>
    public class InviteRecord
    {
        public string ConferenceId { get; set; }
        public string ScheduleId { get; set; }
        public bool Sms { get; set; }
        public bool Mail { get; set; }
    }

    public class ShortUrl
    {
        public string Code { get; set; }
        public string Url { get; set; }
    }
}
