/*
 * Android-specific helpers gathered in one static class. They cover app-private file paths, a
 * first-run marker file, and storing and playing .mp3 recordings. They also look up string
 * resources by name, pick invite templates, and read device contacts and calendar events through
 * content providers. Several methods pass straight through to DAL for stored contacts and download
 * callbacks. Every recording helper resolves its location through GetRecordingPath, and GetString
 * supplies the messages and folder name the other methods use. The recording and calendar methods
 * report failures through return values or out strings rather than by throwing.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using DateTime = System.DateTime;
    using Exception = System.Exception;
    using Intent = global::Android.Content.Intent;
    using Uri = global::Android.Net.Uri;
    using ICursor = global::Android.Database.ICursor;
    using Environment = global::Android.OS.Environment;
    using ActivityFlags = global::Android.Content.ActivityFlags;
    using Provider = global::Android.Provider;
    using CommonDataKinds = global::Android.Provider.ContactsContract.CommonDataKinds;
    using View;
    using BusinessLayer;
    using DataAcessLayer;
    using PublicApi.Contracts.v11;
    public class OsSpecific
    {
        /// <summary>
        /// Only builds a path under the app's private files directory; nothing is created on disk.
        /// </summary>
        public static string GetEnviromentPath(string fileName)
        {
            return Path.Combine(global::Android.App.Application.Context.FilesDir.Path, fileName);
        }

        /// <summary>
        /// Check to see if the app has ever been run.
        /// If not, set the file as exists
        /// </summary>
        /// <returns></returns>
        public static bool IsNewApp()
        {
            string fileName = "AppVerifier";
            string enviromentPath = GetEnviromentPath(fileName);
            if (File.Exists(enviromentPath))
            {
                return false;
            }

            // Create returns an open stream, which is closed at once so only an empty marker file
            // remains. The first call returns true, and every later call returns false while the
            // file exists.
            File.Create(enviromentPath).Close();
            return true;
        }

        public static string GetRecordingPath(string recordingId)
        {
            string state = Environment.ExternalStorageState;
            // External storage is used only when its state is "mounted"; any other state falls
            // back to the internal files directory.
            if ("mounted".Equals(state) && !"mounted_ro".Equals(state))
            {
                {
                    // The folder name comes from the FILE_NAME string resource, and the folder and
                    // any parents are created if missing. For example, id "42" gives
                    // <external>/<FILE_NAME>/42.mp3.
                    var dir = new Java.IO.File(Environment.ExternalStorageDirectory + "/" + GetString("FILE_NAME") + "/");
                    if (!dir.Exists())
                    {
                        dir.Mkdirs();
                    }
                    return Path.Combine(dir.Path, recordingId + ".mp3");
                }
            }
            else
            {
                // For example, id "42" gives <files dir>/42.mp3. The choice depends on the storage
                // state at call time, so a recording saved while external storage was mounted is
                // not looked for here later.
                return Path.Combine(global::Android.App.Application.Context.FilesDir.Path, recordingId + ".mp3");
            }
        }

        public static bool IsRecordingAvailable(string recordingId)
        {
            // Uses the same path rule as SaveRecording, so the answer reflects where a save would
            // write under the current storage state.
            return File.Exists(GetRecordingPath(recordingId));
        }

        public static bool PlayRecording(string recordingId, out string error)
        {
            error = string.Empty;
            // A missing file yields the MSG_NO_REC_EXIST resource text and false, without
            // launching anything.
            if (IsRecordingAvailable(recordingId))
            {
                try
                {
                    var context = global::Android.App.Application.Context;
                    var promptInstall = new Intent();
                    promptInstall.SetAction(Intent.ActionView);
                    var file = new Java.IO.File(GetRecordingPath(recordingId));
                    // Limits the view intent to the com.google.android.music package. If no
                    // activity in that package handles it, StartActivity throws and the exception
                    // text becomes the error.
                    promptInstall.SetPackage("com.google.android.music");
                    // NewTask is needed because the application context, not an activity, starts
                    // the intent.
                    promptInstall.SetFlags(ActivityFlags.NewTask);
                    promptInstall.SetDataAndType(Uri.FromFile(file), "audio/*");
                    context.StartActivity(promptInstall);
                    return true;
                }
                catch (Exception ex)
                {
                    error = ex.ToString();
                    return false;
                }
            }
            else
            {
                error = GetString("MSG_NO_REC_EXIST");
                return false;
            }
        }

        /// <summary>
        /// Save byte array to file system
        /// </summary>
        /// <param name="recording">Bytearray of recoding</param>
        /// <param name="recordingId">Unique Id of recording</param>
        /// <returns>Empty string if the operation is success else return error string</returns>
        public static string SaveRecording(byte[] recording, string recordingId)
        {
            try
            {
                // Overwrites any existing file with the same id; any exception is returned as text
                // instead of being thrown.
                File.WriteAllBytes(GetRecordingPath(recordingId), recording);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// Returns string resources from the natice platform.
        /// </summary>
        /// <param name="id">Id of the resource.</param>
        /// <returns>Resource for the specified id</returns>
        public static string GetString(string id)
        {
            var context = global::Android.App.Application.Context;
            var res = context.Resources;
            try
            {
                // Resolves the resource id by name at runtime. An unknown name gives id 0, the
                // lookup then throws, and the catch below handles it.
                return res.GetString(res.GetIdentifier(id, "string", context.PackageName));
            }
            catch
            {
                // This fixed text is returned for any failure, so callers never see an exception
                // but may display this text.
                return "Resource Not Found";
            }
        }

        public static string GetInviteTemplate(InviteType type)
        {
            string template = string.Empty;
            // Any InviteType other than Sms or Mail returns the empty string.
            switch (type)
            {
                case InviteType.Sms:
                    template = GetString("SMS_INVITE_TEMPLATE");
                    break;
                case InviteType.Mail:
                    template = GetString("INVITE_TEMPLATE");
                    break;
            }
            return template;
        }

        public static int CompareContacts(ConferenceParticipant cont1, ConferenceParticipant cont2)
        {
            // Compares names ignoring case. If either name is null or empty, the pair compares as
            // equal.
            if (!string.IsNullOrEmpty(cont1.Name) && !string.IsNullOrEmpty(cont2.Name))
            {
                return cont1.Name.ToLower().CompareTo(cont2.Name.ToLower());
            }
            return 0;
        }

        /// <summary>
        /// Get contact number and email Id from device
        /// </summary>
        /// <returns>return naming lists</returns>
        public static List<ConferenceParticipant> GetUserByContacts(User user)
        {
            var phoneNumberLists = new List<ConferenceParticipant>();
            var contactedNumberList = new List<string>();
            string emialId;
            try
            {
                var uriPhone = CommonDataKinds.Phone.ContentUri;
                var uriEmail = CommonDataKinds.Email.ContentUri;
                emialId = string.Empty;
                // Only indices 0 (number), 1 (display name) and 2 (contact id) are read from this
                // projection.
                string[] projectionPhone = { CommonDataKinds.Phone.Number, CommonDataKinds.Phone.InterfaceConsts.DisplayName, CommonDataKinds.Phone.InterfaceConsts.ContactId, CommonDataKinds.Phone.Number };
                string[] projectionEmail = { CommonDataKinds.Email.InterfaceConsts.Data };
                ICursor cur = global::Android.App.Application.Context.ContentResolver.Query(uriPhone, projectionPhone, null, null, null);


                if (cur.MoveToFirst())
                {
                    do
                    {

                        // The raw device number is passed with the user to
                        // Utility.GetSelvabexPhoneNumber; an empty result drops the row.
                        string selvabexUserPhoneNumber = Utility.GetSelvabexPhoneNumber(cur.GetString(cur.GetColumnIndex(projectionPhone[0])), user);
                        // Numbers are kept only when GetSelvabexPhoneNumber returns a value.
                        // Duplicates are dropped by the returned number, so the first contact seen
                        // with that number wins.
                        if (!string.IsNullOrEmpty(selvabexUserPhoneNumber) && !contactedNumberList.Contains(selvabexUserPhoneNumber))
                        {

                            // One email query is run per kept phone row, filtered by that row's
                            // contact id.
                            ICursor curEmail = global::Android.App.Application.Context.ContentResolver.Query(uriEmail, projectionEmail, CommonDataKinds.Email.InterfaceConsts.ContactId + "= ?", new[] { cur.GetString(cur.GetColumnIndex(projectionPhone[2])) }, null);
                            if (curEmail.MoveToFirst())
                            {
                                do
                                {
                                    // The loop overwrites on each row, so the contact's last email
                                    // row wins; with no email rows the value stays empty.
                                    emialId = curEmail.GetString(curEmail.GetColumnIndex(projectionEmail[0]));
                                } while (curEmail.MoveToNext());
                            }
                            curEmail.Close();
                            contactedNumberList.Add(selvabexUserPhoneNumber);
                            phoneNumberLists.Add(new ConferenceParticipant()
                            {
                                Name = cur.GetString(cur.GetColumnIndex(projectionPhone[1])),
                                DialOutNumber = selvabexUserPhoneNumber,
                                Email = emialId,
                                Type = ConferenceParticipantType.Participant
                            });
                            // Reset so the next contact without an email does not inherit this
                            // one.
                            emialId = string.Empty;
                        }
                    } while (cur.MoveToNext());
                }
                contactedNumberList.Clear();
                // Sorted by name with CompareContacts only after all rows are collected.
                phoneNumberLists.Sort(CompareContacts);
                cur.Close();
            }
            catch (Exception)
            {
            }
            // On any exception, such as missing contacts permission, the list built so far is
            // returned, unsorted if the failure came before the sort.
            return phoneNumberLists;
        }

        public static List<ConferenceParticipant> GetContactFrom_ios9_and_above(User user)
        {
            var phoneNumberLists = new List<ConferenceParticipant>();
            // The list is always empty here, so the sort has no effect.
            phoneNumberLists.Sort(CompareContacts);
            return phoneNumberLists;
        }

        /// <summary>
        /// Get all contacts
        /// </summary>
        /// <returns>List of All Contacts</returns>
        public static List<ConferenceParticipant> GetAllContacts()
        {
            return DAL.GetAllContacts();
        }

        /// <summary>
        /// Get All the user contacts from database
        /// </summary>
        /// <returns>List of User Contacts</returns>
        public static List<ConferenceParticipant> GetPhoneContacts()
        {
            return DAL.GetPhoneContacts();
        }

        /// <summary>
        /// Returns the ClientType of Platform
        /// </summary>
        /// <returns></returns>
        public static ClientType OsType()
        {
            // Fixed value identifying this platform build.
            return ClientType.AndroidMobile;
        }

        /// <summary>
        /// Set the function to invoke when downloading a file is completed
        /// </summary>
        /// <param name="onDownloadCompliteCalBack">Method to invoke when download completed</param>
        /// <returns>Url of the file requested for downloading</returns>
        public static List<string> RegisterDownloadComplitionCallBack(DAL.OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            // Passes the callback to DAL and returns DAL's list unchanged.
            return DAL.RegisterDownloadComplitionCallBack(onDownloadCompliteCalBack);
        }

        /// <summary>
        /// UnRegister method to invoke when downloading completed
        /// </summary>
        /// <param name="onDownloadCompliteCalBack">Method to invoke when download completed</param>
        public static void UnRegisterDownloadComplitionCallBack(DAL.OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            DAL.UnRegisterDownloadComplitionCallBack(onDownloadCompliteCalBack);
        }

        public static List<CalendarEvent> GetCalendarEvents(DateTime startDate, DateTime endDate, out string errorMessage)
        {
            var calendarEventList = new List<CalendarEvent>();
            errorMessage = string.Empty;
            // If start is not before end, an empty list is returned with no error message.
            if (startDate < endDate)
            {
                try
                {
                    DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    // The calendar provider stores times as milliseconds since the UTC epoch. For
                    // example, 1970-01-01 00:00:01 UTC gives 1000.
                    long startDateInms = (long)(startDate.ToUniversalTime() - d).TotalMilliseconds;
                    long endDateInms = (long)(endDate.ToUniversalTime() - d).TotalMilliseconds;
                    var uri = Provider.CalendarContract.Events.ContentUri;
                    String[] projection = { "title", "dtstart", "dtend", "description" };
                    var sb = new System.Text.StringBuilder();
                    // Filters on event start only, with both bounds inclusive, so an event that
                    // starts before the range but overlaps it is left out; deleted rows are
                    // skipped.
                    sb.Append("dtstart>= " + startDateInms.ToString() + " AND ");
                    sb.Append("dtstart<= " + endDateInms.ToString() + " AND ");
                    sb.Append("deleted!= 1 ");

                    ICursor cursor = global::Android.App.Application.Context.ContentResolver.Query(uri, projection, sb.ToString(), null, null);
                    // On a fresh cursor, MoveToNext moves to the first row, just as MoveToFirst
                    // would.
                    if (cursor.MoveToNext())
                    {
                        do
                        {
                            var cEvent = new CalendarEvent();
                            cEvent.Title = cursor.GetString(0);  // for 1st String in String array
                            // Converts epoch milliseconds back to a local DateTime using the same
                            // UTC base d.
                            cEvent.StartTime = d.AddMilliseconds(cursor.GetLong(1)).ToLocalTime();
                            cEvent.EndTime = d.AddMilliseconds(cursor.GetLong(2)).ToLocalTime();
                            cEvent.Note = cursor.GetString(3);
                            calendarEventList.Add(cEvent);
                        } while (cursor.MoveToNext());
                    }
                    cursor.Close();
                    // Sorted by start time here rather than relying on the provider's row order.
                    calendarEventList = calendarEventList.OrderBy(x => x.StartTime).ToList();
                }
                catch (Exception ex)
                {
                    // Events read before the failure stay in the returned list, unsorted,
                    // alongside the exception text.
                    errorMessage = ex.ToString();

                }
            }
            return calendarEventList;
        }
    }
}
