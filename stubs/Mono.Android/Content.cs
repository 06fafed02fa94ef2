// Stand-in for the Android platform (Mono.Android): Android.Content (Context, Intent, ContentResolver),
// Android.Content.PM/Res, Android.Database, Android.Net, Android.OS and Android.Provider. Contacts and
// calendar providers run on SQLite (Microsoft.Data.Sqlite) in the device's data folder; intents aimed at
// other apps are recorded for the device to show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Runtime;
using Microsoft.Data.Sqlite;

namespace Android.Content
{
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        SingleTop = 0x20000000,
        ClearTask = 0x00008000,
        NoHistory = 0x40000000,
    }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string WifiService = "wifi";
        static readonly ContentResolver resolver = new ContentResolver();
        static readonly Res.AssetManager assets = new Res.AssetManager();
        static readonly Res.Resources resources = new Res.Resources();
        static readonly Views.InputMethods.InputMethodManager imm = new Views.InputMethods.InputMethodManager();

        public virtual Res.AssetManager Assets { get { return assets; } }
        public virtual ContentResolver ContentResolver { get { return resolver; } }
        public virtual Java.IO.File FilesDir { get { return new Java.IO.File(System.IO.Path.Combine(DeviceHost.DataFolder, "files")); } }
        public virtual string PackageName { get { return Android.Runtime.Res.PackageName; } }
        public virtual Res.Resources Resources { get { return resources; } }
        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            // All format specifiers take the first argument here, because every %s and %d becomes
            // {0}; Android's formatter uses the arguments in turn, so "%s of %d" with ("a", 3)
            // gives "a of a" here but "a of 3" on a device.
            return string.Format(Resources.GetString(resId).Replace("%s", "{0}").Replace("%d", "{0}"), formatArgs.Select(o => (object)o?.ToString()).ToArray());
        }
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == InputMethodService) return imm;
            if (name == WifiService) return new Android.Net.Wifi.WifiManager();
            return null;
        }

        /// <summary>App activities start on the stack; intents aimed at other apps are recorded.</summary>
        public virtual void StartActivity(Intent intent)
        {
            // Android resolves an implicit intent against installed apps and throws
            // ActivityNotFoundException when none matches; this stub never resolves or throws and
            // only records the intent.
            if (intent.Component != null) DeviceHost.StartActivity(intent);
            else DeviceHost.SendOut(intent);
        }
    }

    public class ContextWrapper : Context { }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; private set; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(Context context, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Type Component { get; private set; }
        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public string Package { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public IReadOnlyDictionary<string, object> ExtraValues { get { return extras; } }

        public virtual bool GetBooleanExtra(string name, bool defaultValue) { return extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue; }
        public virtual int GetIntExtra(string name, int defaultValue) { return extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue; }
        public virtual Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
        public virtual Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public virtual Intent PutExtra(string name, long value) { extras[name] = value; return this; }
        public virtual Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public virtual Intent SetAction(string action) { Action = action; return this; }
        public virtual Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public virtual Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public virtual Intent SetType(string type) { Type = type; Data = null; return this; }
        public virtual Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public virtual Intent SetPackage(string packageName) { Package = packageName; return this; }

        public override string ToString()
        {
            var sb = new StringBuilder("Intent {");
            if (Action != null) sb.Append(" act=").Append(Action);
            if (Data != null) sb.Append(" dat=").Append(Data);
            if (Type != null) sb.Append(" typ=").Append(Type);
            if (Package != null) sb.Append(" pkg=").Append(Package);
            if (Flags != 0) sb.Append(" flg=0x").Append(((int)Flags).ToString("x"));
            if (Component != null) sb.Append(" cmp=").Append(Component.Name);
            if (extras.Count > 0)
                sb.Append(" extras={").Append(string.Join(", ", extras.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture)))).Append('}');
            return sb.Append(" }").ToString();
        }
    }

    public class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public ContentValues() { }
        public void Put(string key, string value) { Values[key] = value; }
        public void Put(string key, long value) { Values[key] = value; }
        public void Put(string key, int value) { Values[key] = value; }
        public void Put(string key, bool value) { Values[key] = value ? 1 : 0; }
    }

    public class ContentResolver : Java.Lang.Object
    {
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            // In this stub an unknown URI throws ArgumentException from the table lookup, and no
            // permission is checked; Android's query returns null when no provider matches and
            // throws SecurityException without the contacts or calendar read permission.
            return Android.Provider.Providers.Query(uri, projection, selection, selectionArgs, sortOrder);
        }
        public int Update(Android.Net.Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            return Android.Provider.Providers.Update(uri, values, where, selectionArgs);
        }
        public int Delete(Android.Net.Uri uri, string where, string[] selectionArgs)
        {
            return Android.Provider.Providers.Delete(uri, where, selectionArgs);
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object { }

    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public virtual string GetString(int id) { return Android.Runtime.Res.GetString(id); }

        /// <summary>The id of a resource by name and kind ("string", "id", "layout", ...), 0 when there is none.</summary>
        public virtual int GetIdentifier(string name, string defType, string defPackage)
        {
            return Android.Runtime.Res.Find(defType, name);
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        void Close();
        int Count { get; }
        int GetColumnIndex(string columnName);
        long GetLong(int columnIndex);
        int GetInt(int columnIndex);
        string GetString(int columnIndex);
        bool MoveToFirst();
        bool MoveToNext();
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) { return new Uri(uriString); }
        public static Uri FromFile(Java.IO.File file) { return new Uri("file://" + file.Path); }

        /// <summary>Percent-encodes all but letters, digits and _-!.~'()* (UTF-8).</summary>
        public static string Encode(string s)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (b < 128 && (char.IsLetterOrDigit(c) || "_-!.~'()*".IndexOf(c) >= 0)) sb.Append(c);
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        public string Scheme { get { var i = text.IndexOf(':'); return i < 0 ? null : text.Substring(0, i); } }
        public override string ToString() { return text; }
        public override bool Equals(object obj) { return obj is Uri u && u.text == text; }
        public override int GetHashCode() { return text.GetHashCode(); }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public interface IBinder { }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always reports P (28) in this stub, whatever the host, unlike a device, which
            /// reports its own API level.
            /// </summary>
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.P; } }
        }
    }

    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public static Java.IO.File ExternalStorageDirectory { get { return new Java.IO.File(System.IO.Path.Combine(DeviceHost.DataFolder, "sdcard")); } }
        /// <summary>
        /// Fixed to "mounted" in this stub; on a device the state can also be removed, unmounted or
        /// read-only.
        /// </summary>
        public static string ExternalStorageState { get { return MediaMounted; } }
    }

    public abstract class AsyncTask : Java.Lang.Object
    {
        int cancelled;
        public bool IsCancelled { get { return cancelled != 0; } }
        /// <summary>
        /// mayInterruptIfRunning is ignored, so a running RunInBackground is never interrupted, and
        /// this returns true on the first call even after the task has finished; Android returns
        /// false for a task that has already completed.
        /// </summary>
        public bool Cancel(bool mayInterruptIfRunning) { return Interlocked.Exchange(ref cancelled, 1) == 0; }
    }

    /// <summary>RunInBackground runs on a worker thread; OnPostExecute (or OnCancelled) is posted to the UI thread.</summary>
    public abstract class AsyncTask<TParams, TProgress, TResult> : AsyncTask
    {
        protected AsyncTask() { }
        protected abstract TResult RunInBackground(params TParams[] @params);
        protected virtual void OnPreExecute() { }
        protected virtual void OnPostExecute(TResult result) { }
        protected virtual void OnCancelled() { }

        /// <summary>
        /// Unlike Android, a second Execute on the same task is not rejected with
        /// IllegalStateException, and each call gets its own thread, so tasks run at the same time
        /// rather than one after another on Android's serial executor.
        /// </summary>
        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            OnPreExecute();
            var looper = DeviceHost.Ui;
            // With no UI looper, OnPreExecute still runs but RunInBackground and the callbacks
            // never do.
            if (looper == null) return this;
            Interlocked.Increment(ref looper.Background);
            var worker = new Thread(() =>
            {
                TResult result = default(TResult);
                Exception error = null;
                try { result = RunInBackground(@params); }
                catch (Exception ex) { error = ex; }
                looper.Post(() =>
                {
                    try
                    {
                        // Android throws this wrapper on the worker thread, while here it is
                        // raised inside the posted callback on the UI thread.
                        if (error != null) throw new InvalidOperationException("An error occurred while executing doInBackground()", error);
                        if (IsCancelled) OnCancelled();
                        else OnPostExecute(result);
                    }
                    finally { Interlocked.Decrement(ref looper.Background); }
                });
            }) { IsBackground = true, Name = "AsyncTask" };
            worker.Start();
            return this;
        }
    }
}

namespace Android.Provider
{
    public static class CalendarContract
    {
        public static class Events
        {
            public static Android.Net.Uri ContentUri { get { return Android.Net.Uri.Parse("content://com.android.calendar/events"); } }
        }
    }

    public static class ContactsContract
    {
        public static class CommonDataKinds
        {
            public static class Phone
            {
                public const string Number = "data1";
                public static Android.Net.Uri ContentUri { get { return Android.Net.Uri.Parse("content://com.android.contacts/data/phones"); } }
                public static class InterfaceConsts
                {
                    public const string ContactId = "contact_id";
                    public const string DisplayName = "display_name";
                    public const string Id = "_id";
                }
            }

            public static class Email
            {
                public const string Address = "data1";
                public static Android.Net.Uri ContentUri { get { return Android.Net.Uri.Parse("content://com.android.contacts/data/emails"); } }
                public static class InterfaceConsts
                {
                    public const string ContactId = "contact_id";
                    public const string Data = "data1";
                    public const string DisplayName = "display_name";
                }
            }
        }
    }

    /// <summary>The contacts and calendar providers: SQLite tables in the device's data folder.</summary>
    internal static class Providers
    {
        static string connectionString;
        static readonly object gate = new object();

        public static void Open(string file)
        {
            connectionString = new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString();
            Exec(@"CREATE TABLE IF NOT EXISTS raw_contacts (_id INTEGER PRIMARY KEY AUTOINCREMENT, display_name TEXT);
CREATE TABLE IF NOT EXISTS phones (_id INTEGER PRIMARY KEY AUTOINCREMENT, contact_id INTEGER, display_name TEXT, data1 TEXT, data2 INTEGER DEFAULT 2);
CREATE TABLE IF NOT EXISTS emails (_id INTEGER PRIMARY KEY AUTOINCREMENT, contact_id INTEGER, display_name TEXT, data1 TEXT, data2 INTEGER DEFAULT 1);
CREATE TABLE IF NOT EXISTS events (_id INTEGER PRIMARY KEY AUTOINCREMENT, calendar_id INTEGER DEFAULT 1, title TEXT, description TEXT, dtstart INTEGER, dtend INTEGER, allDay INTEGER DEFAULT 0, deleted INTEGER DEFAULT 0);");
        }

        static string Table(Android.Net.Uri uri)
        {
            var s = uri.ToString();
            if (s.StartsWith("content://com.android.contacts/data/phones")) return "phones";
            if (s.StartsWith("content://com.android.contacts/data/emails")) return "emails";
            if (s.StartsWith("content://com.android.calendar/events")) return "events";
            throw new ArgumentException("Unknown URL " + s);
        }

        /// <summary>Turns the ? placeholders (outside quotes) into named parameters bound to the arguments, as strings.</summary>
        static string Bind(SqliteCommand cmd, string where, string[] args)
        {
            if (string.IsNullOrEmpty(where)) return "";
            var sb = new StringBuilder(" WHERE ");
            int n = 0;
            char quote = '\0';
            foreach (char c in where)
            {
                if (quote != '\0') { if (c == quote) quote = '\0'; sb.Append(c); }
                else if (c == '\'' || c == '"') { quote = c; sb.Append(c); }
                else if (c == '?')
                {
                    var name = "$arg" + n;
                    cmd.Parameters.AddWithValue(name, args != null && n < args.Length ? (object)args[n] ?? DBNull.Value : DBNull.Value);
                    sb.Append(name);
                    n++;
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static int Exec(string sql)
        {
            lock (gate)
                using (var con = new SqliteConnection(connectionString))
                {
                    con.Open();
                    using (var cmd = con.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        return cmd.ExecuteNonQuery();
                    }
                }
        }

        public static Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] args, string sortOrder)
        {
            var table = Table(uri);
            lock (gate)
                using (var con = new SqliteConnection(connectionString))
                {
                    con.Open();
                    using (var cmd = con.CreateCommand())
                    {
                        var cols = projection == null || projection.Length == 0 ? "*" : string.Join(", ", projection);
                        cmd.CommandText = "SELECT " + cols + " FROM " + table + Bind(cmd, selection, args)
                            + (string.IsNullOrEmpty(sortOrder) ? "" : " ORDER BY " + sortOrder);
                        using (var r = cmd.ExecuteReader())
                        {
                            var names = Enumerable.Range(0, r.FieldCount).Select(i => projection != null && i < projection.Length ? projection[i] : r.GetName(i)).ToArray();
                            var rows = new List<object[]>();
                            while (r.Read())
                            {
                                var row = new object[r.FieldCount];
                                r.GetValues(row);
                                rows.Add(row);
                            }
                            return new Cursor(names, rows);
                        }
                    }
                }
        }

        public static int Update(Android.Net.Uri uri, Android.Content.ContentValues values, string where, string[] args)
        {
            var table = Table(uri);
            lock (gate)
                using (var con = new SqliteConnection(connectionString))
                {
                    con.Open();
                    using (var cmd = con.CreateCommand())
                    {
                        var sets = new List<string>();
                        int i = 0;
                        foreach (var kv in values.Values)
                        {
                            sets.Add("\"" + kv.Key.Replace("\"", "\"\"") + "\" = $val" + i);
                            cmd.Parameters.AddWithValue("$val" + i, kv.Value ?? DBNull.Value);
                            i++;
                        }
                        if (sets.Count == 0) return 0;
                        cmd.CommandText = "UPDATE " + table + " SET " + string.Join(", ", sets) + Bind(cmd, where, args);
                        return cmd.ExecuteNonQuery();
                    }
                }
        }

        public static int Delete(Android.Net.Uri uri, string where, string[] args)
        {
            var table = Table(uri);
            lock (gate)
                using (var con = new SqliteConnection(connectionString))
                {
                    con.Open();
                    using (var cmd = con.CreateCommand())
                    {
                        cmd.CommandText = "DELETE FROM " + table + Bind(cmd, where, args);
                        return cmd.ExecuteNonQuery();
                    }
                }
        }

        public static void AddContact(string name, string number, string email)
        {
            lock (gate)
                using (var con = new SqliteConnection(connectionString))
                {
                    con.Open();
                    using (var tx = con.BeginTransaction())
                    {
                        long id;
                        using (var cmd = con.CreateCommand())
                        {
                            cmd.CommandText = "INSERT INTO raw_contacts (display_name) VALUES ($name); SELECT last_insert_rowid();";
                            cmd.Parameters.AddWithValue("$name", name ?? "");
                            id = (long)cmd.ExecuteScalar();
                        }
                        if (!string.IsNullOrEmpty(number)) Insert(con, "phones", id, name, number);
                        if (!string.IsNullOrEmpty(email)) Insert(con, "emails", id, name, email);
                        tx.Commit();
                    }
                }
        }

        static void Insert(SqliteConnection con, string table, long contactId, string name, string data)
        {
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = "INSERT INTO " + table + " (contact_id, display_name, data1) VALUES ($id, $name, $data)";
                cmd.Parameters.AddWithValue("$id", contactId);
                cmd.Parameters.AddWithValue("$name", name ?? "");
                cmd.Parameters.AddWithValue("$data", data);
                cmd.ExecuteNonQuery();
            }
        }

        public static void AddEvent(string title, DateTime start, DateTime end, string description)
        {
            var epoch = DateTime.UnixEpoch;
            lock (gate)
                using (var con = new SqliteConnection(connectionString))
                {
                    con.Open();
                    using (var cmd = con.CreateCommand())
                    {
                        cmd.CommandText = "INSERT INTO events (title, description, dtstart, dtend) VALUES ($t, $d, $s, $e)";
                        cmd.Parameters.AddWithValue("$t", title ?? "");
                        cmd.Parameters.AddWithValue("$d", description ?? "");
                        cmd.Parameters.AddWithValue("$s", (long)(start.ToUniversalTime() - epoch).TotalMilliseconds);
                        cmd.Parameters.AddWithValue("$e", (long)(end.ToUniversalTime() - epoch).TotalMilliseconds);
                        cmd.ExecuteNonQuery();
                    }
                }
        }
    }

    /// <summary>A query result held in memory.</summary>
    internal sealed class Cursor : Java.Lang.Object, Android.Database.ICursor
    {
        readonly string[] names;
        readonly List<object[]> rows;
        int position = -1;
        public Cursor(string[] names, List<object[]> rows) { this.names = names; this.rows = rows; }
        public int Count { get { return rows.Count; } }
        /// <summary>
        /// Close and Dispose do nothing in this stub, and the rows stay readable afterwards;
        /// Android invalidates a closed cursor.
        /// </summary>
        public void Close() { }
        public new void Dispose() { }
        public int GetColumnIndex(string columnName)
        {
            var i = Array.IndexOf(names, columnName);
            // An exact match is tried first; a case-insensitive match is the fallback, and a name
            // that matches neither way gives -1.
            return i >= 0 ? i : Array.FindIndex(names, n => string.Equals(n, columnName, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Reading before MoveToFirst (position -1) or past the last row throws
        /// ArgumentOutOfRangeException here, where Android throws CursorIndexOutOfBoundsException.
        /// </summary>
        object Value(int i) { var v = rows[position][i]; return v is DBNull ? null : v; }
        public long GetLong(int i) { var v = Value(i); return v == null ? 0 : Convert.ToInt64(v, System.Globalization.CultureInfo.InvariantCulture); }
        public int GetInt(int i) { return (int)GetLong(i); }
        public string GetString(int i) { var v = Value(i); return v == null ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); }
        public bool MoveToFirst() { position = 0; return rows.Count > 0; }
        public bool MoveToNext() { if (position < rows.Count) position++; return position < rows.Count; }
    }
}
