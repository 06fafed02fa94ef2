/*
 * Android versions of platform services used by shared code: app storage paths, a first-run
 * marker, saving and opening recordings, string resources looked up by name, invite templates,
 * phone contacts and calendar events. Recording paths are chosen on each call from the external
 * storage state, and saving, checking and playing all use that same rule. Contacts and calendar
 * events are read from the platform content providers through cursors and returned as sorted
 * lists. Several methods report failure as an error string or an out parameter instead of
 * throwing.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Provider;

using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;

using Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System.IO;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Android.Content.Res;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    public class OsSpecific
    {
        public static string GetEnviromentPath(string fileName)
        {
            // Paths resolve inside the app's private files directory.
            return Path.Combine(Application.Context.FilesDir.Path,fileName);
        }
        /// <summary>
        /// On a fresh install the first call creates an empty marker file and returns true, and
        /// later calls find the file and return false. Clearing the app's data deletes the files
        /// directory, so the app counts as new again afterwards.
        /// </summary>
        public static bool IsNewApp()
        {
            var dbpath = OsSpecific.GetEnviromentPath("AppVerifier");
            if (File.Exists(dbpath))
            {
                return false;
            }
            File.Create(dbpath).Close();
            return true;
        }
        /// <summary>
        /// When external storage is mounted and writable, recordings go into a folder named by the
        /// FILE_NAME resource at its root, which is created if missing; otherwise they go into the
        /// app files directory. A recording id "abc" becomes "abc.mp3" in either place, so a change
        /// in storage state between saving and playing changes the path looked up.
        /// </summary>
        public static string GetRecordingPath(string recordingId)
        {
            string externalStorageState = global::Android.OS.Environment.ExternalStorageState;
            // If mounted, we can go external storage otherwise go internal
            if (global::Android.OS.Environment.MediaMounted.Equals(externalStorageState) && !global::Android.OS.Environment.MediaMountedReadOnly.Equals(externalStorageState))
            {
                // external storage is mounted
                Java.IO.File dir = new Java.IO.File(global::Android.OS.Environment.ExternalStorageDirectory + "/" + OsSpecific.GetString("FILE_NAME") + "/");
                if (!dir.Exists())
                {
                    dir.Mkdirs();
                }
                return Path.Combine(dir.Path, recordingId + ".mp3");
            }
            else
            {
                // dump it to internal storage
                return Path.Combine(Application.Context.FilesDir.Path, recordingId + ".mp3");
            }

        }
        public static bool IsRecordingAvailable(string recordingId)
        {
            return File.Exists(GetRecordingPath(recordingId));
        }

        public static bool PlayRecording(string recordingId, out string error)
        {
            error = string.Empty;
            if (IsRecordingAvailable(recordingId))
            {
                try
                {
                    var context = Application.Context;
                    var intent = new Intent();
                    intent.SetAction(global::Android.Content.Intent.ActionView);
                    var _file = new Java.IO.File(OsSpecific.GetRecordingPath(recordingId));
                    intent.SetPackage("com.google.android.music");
                    intent.SetFlags(global::Android.Content.ActivityFlags.NewTask);
                    intent.SetDataAndType(global::Android.Net.Uri.FromFile(_file), "audio/*");
                    context.StartActivity(intent);
                    return true;
                }
                catch (System.Exception ex)
                {
                    error = ex.ToString();
                    return false;
                }
            }
            else
            {
                error = OsSpecific.GetString("MSG_NO_REC_EXIST");
                return false;
            }
        }


        /// <summary>
        /// Returns an empty string on success and the exception text on failure; a file with the
        /// same id is overwritten.
        /// </summary>
        public static string SaveRecording(byte[] recording, string recordingId)
        {
            try
            {
                File.WriteAllBytes(OsSpecific.GetRecordingPath(recordingId), recording);
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                return ex.ToString();
            }
        }
        /// <summary>
        /// Looks the resource up by name. An unknown name gives identifier 0, and GetString then
        /// throws, so the caller receives the fixed fallback text instead.
        /// </summary>
        public static string GetString(string id)
        {
            var context = Application.Context;
            var resources = context.Resources;
            try
            {
                return resources.GetString(resources.GetIdentifier(id, "string", context.PackageName));
            }
            catch
            {
                return "Resource Not Found";
            }
        }
        public static string GetInviteTemplate(InviteType type)
        {
            // Sms maps to SMS_INVITE_TEMPLATE and Mail to INVITE_TEMPLATE; any other type returns
            // an empty string.
            var template = string.Empty; ;
            switch (type)
            {
                case InviteType.Sms:
                    template = GetString("SMS_INVITE_TEMPLATE");
                    break;
                case InviteType.Mail:
                    template = GetString("INVITE_TEMPLATE");
                    break;
                default:
                    break;
            }
            return template;
        }
        /// <summary>
        /// Orders by name, ignoring case; if either name is null or empty the pair counts as equal,
        /// so where such contacts land in the sort is not defined.
        /// </summary>
        public static int CompareContacts(ConferenceParticipant cont1, ConferenceParticipant cont2)
        {

            if (!string.IsNullOrEmpty(cont1.Name) && !string.IsNullOrEmpty(cont2.Name))
            {
                return cont1.Name.ToLower().CompareTo(cont2.Name.ToLower());
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads every phone row and normalises its number for this user with
        /// Utility.GetSelvabexPhoneNumber. Only the first row for each non-empty normalised number
        /// is kept, so a number stored under two contacts keeps the first contact's name. Any
        /// exception ends the scan and returns what was collected so far.
        /// </summary>
        public static List<ConferenceParticipant> GetUserByContacts(User user)
        {
            var matchedContacts = new List<ConferenceParticipant>();
            var verifiedContacts = new List<string>();
            try
            {
                global::Android.Net.Uri PhoneContactsUri = global::Android.Provider.ContactsContract.CommonDataKinds.Phone.ContentUri;
                global::Android.Net.Uri EmailContactsUri = global::Android.Provider.ContactsContract.CommonDataKinds.Email.ContentUri;
                var guestEmail = string.Empty;
                string[] phoneProjection = { global::Android.Provider.ContactsContract.CommonDataKinds.Phone.Number, global::Android.Provider.ContactsContract.Contacts.InterfaceConsts.DisplayName, global::Android.Provider.ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId, global::Android.Provider.ContactsContract.CommonDataKinds.Phone.Number };
                string[] emailProjection = { global::Android.Provider.ContactsContract.CommonDataKinds.Email.Address };
                var cursor = Application.Context.ContentResolver.Query(PhoneContactsUri, phoneProjection, null, null, null);
                if (cursor.MoveToFirst())
                {
                    do
                    {
                        var guestPhnNumber = Utility.GetSelvabexPhoneNumber(cursor.GetString(cursor.GetColumnIndex(phoneProjection[0])), user);

                        if (!string.IsNullOrEmpty(guestPhnNumber) && !verifiedContacts.Contains(guestPhnNumber))
                        {
                            // The contact id from the phone row fills the ? placeholder as a
                            // selection argument. When a contact has several emails, the loop
                            // keeps the last one returned.
                            var emailCursor = Application.Context.ContentResolver.Query(EmailContactsUri, emailProjection, "contact_id= ?", new String[] { cursor.GetString(cursor.GetColumnIndex(phoneProjection[2])) }, null);
                            if (emailCursor.MoveToFirst())
                            {
                                do
                                {
                                    guestEmail = emailCursor.GetString(emailCursor.GetColumnIndex(global::Android.Provider.ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data));
                                } while (emailCursor.MoveToNext());
                            }
                            emailCursor.Close();
                            verifiedContacts.Add(guestPhnNumber);
                            matchedContacts.Add(new ConferenceParticipant() { Name = cursor.GetString(cursor.GetColumnIndex(phoneProjection[1])), DialOutNumber = guestPhnNumber, Email = guestEmail, Type = ConferenceParticipantType.Guest });
                            // Reset so that a following contact with no email does not inherit
                            // this one's address.
                            guestEmail = string.Empty;
                        }
                    }
                    while (cursor.MoveToNext());
                    
                }
                verifiedContacts.Clear();
                // Sorting happens only once the whole cursor has been read; an early exception
                // skips it.
                matchedContacts.Sort(CompareContacts);
                cursor.Close();
            }
            catch (Exception)
            {
            }
            return matchedContacts;

        }
        /// <summary>
        /// Always returns an empty list on this platform.
        /// </summary>
        public static List<ConferenceParticipant> GetContactFrom_ios9_and_above(User user)
        {
            var matchedContacts = new List<ConferenceParticipant>();
            matchedContacts.Sort(CompareContacts);
            return matchedContacts;
        }
        public static List<ConferenceParticipant> GetAllContacts()
        {
            return DAL.GetAllContacts();
        }
        public static List<ConferenceParticipant> GetPhoneContacts()
        {
            return DAL.GetPhoneContacts();
        }
        /// <summary>
        /// Gets the type of the os.
        /// </summary>
        /// <returns>The os type.</returns>
        public static ClientType OsType()
        {
            return ClientType.ANDROID;
        }
        /// <summary>
        /// Registers the download complition call back.
        /// </summary>
        /// <returns>The download complition call back.</returns>
        /// <param name="onDownloadCompliteCalBack">On download comploite cal back.</param>
        public static List<string> RegisterDownloadComplitionCallBack(DAL.OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            return DAL.RegisterDownloadComplitionCallBack(onDownloadCompliteCalBack);
        }
        /// <summary>
        /// Uns the register download complition call back.
        /// </summary>
        /// <param name="onDownloadCompliteCalBack">On download comploite cal back.</param>
        public static void UnRegisterDownloadComplitionCallBack(DAL.OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            DAL.UnRegisterDownloadComplitionCallBack(onDownloadCompliteCalBack);
        }

        /// <summary>
        /// Gets the calendar events.
        /// </summary>
        /// <returns>The calendar events.</returns>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        /// <param name="errorMessage">Error message.</param>
        public static List<CalendarEvent> GetCalendarEvents(DateTime startDate, DateTime endDate, out string errorMessage)
        {
            List<CalendarEvent> calendarEvents = new List<CalendarEvent>();
            errorMessage = string.Empty;
            
            // An empty or reversed range returns an empty list with no error.
            if (startDate < endDate)
            {
                try
                {
                    // Calendar times are milliseconds since the Unix epoch in UTC, so 1970-01-02
                    // 00:00 UTC becomes 86400000.
                    var start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                    long startDateTimeAndroid = (long)(startDate.ToUniversalTime() - start).TotalMilliseconds;
                    long endtDateTimeAndroid = (long)(endDate.ToUniversalTime() - start).TotalMilliseconds;

                    global::Android.Net.Uri calendar = global::Android.Provider.CalendarContract.Events.ContentUri;
                    String[] proj = { CalendarContract.EventsColumns.Title, 
                        CalendarContract.EventsColumns.Dtstart, 
                        CalendarContract.EventsColumns.Dtend, 
                        CalendarContract.EventsColumns.Description,
                    CalendarContract.Events.InterfaceConsts.Id};
                    StringBuilder cls = new StringBuilder();
                    // Selects events whose start lies inside the range, both ends included, and
                    // that are not marked deleted. An event that began before startDate and is
                    // still running is left out.
                    cls.Append(CalendarContract.EventsColumns.Dtstart + ">= " + startDateTimeAndroid.ToString() + " AND ");
                    cls.Append(CalendarContract.EventsColumns.Dtstart + "<= " + endtDateTimeAndroid.ToString() + " AND ");
                    cls.Append(CalendarContract.Events.InterfaceConsts.Deleted + "!= 1 ");
                    global::Android.Database.ICursor evCursor = Application.Context.ContentResolver.Query(calendar, proj, cls.ToString(), null, null);
                    // On a new cursor MoveToNext moves to the first row, so it behaves like
                    // MoveToFirst here.
                    if (evCursor.MoveToNext())
                    {
                        do
                        {
                            // Column indexes follow proj: 0 title, 1 start, 2 end, 3 description,
                            // 4 id. Start and end times are converted back from epoch milliseconds
                            // to local time.
                            CalendarEvent ev = new CalendarEvent(evCursor.GetString(4));
                            ev.Title = evCursor.GetString(0);
                            ev.StartTime = start.AddMilliseconds(evCursor.GetLong(1)).ToLocalTime();
                            ev.EndTime = start.AddMilliseconds(evCursor.GetLong(2)).ToLocalTime();
                            ev.Note = evCursor.GetString(3);
                            calendarEvents.Add(ev);
                        }
                        while (evCursor.MoveToNext());
                    }
                    evCursor.Close();
                    calendarEvents = calendarEvents.OrderBy(x => x.StartTime).ToList();
                }
                catch (Exception ex)
                {
                    // Events read before the failure stay in the list and are returned unsorted,
                    // together with the error text.
                    errorMessage = ex.ToString();
                }
            }
            return calendarEvents;
        }
    }
}
