// Stand-in for the Android platform (Mono.Android): the phone's runtime. DeviceHost starts the app's
// launcher activity, runs the one UI thread (a message queue), holds the app's resources (read from
// the Resource class and the resource XML files), the activity stack, open dialogs and popups, and
// records toasts, intents to other apps and crashes for the device (stubs/Device) to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Device")]

namespace Android.Runtime
{
    /// <summary>The phone: what the device stand-in drives and reads.</summary>
    public static class DeviceHost
    {
        internal static Looper Ui;
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<Dialog> OpenDialogs = new List<Dialog>();
        internal static int PendingStarts;
        public static string DataFolder { get; private set; }
        public static Assembly AppAssembly { get; private set; }
        public static Type LauncherType { get; private set; }
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<Intent> SentIntents = new List<Intent>();
        public static readonly List<string> Crashes = new List<string>();
        public static PopupMenu OpenPopup { get; internal set; }

        /// <summary>Starts the phone with the app assembly and the data folder, and launches the MainLauncher activity.</summary>
        public static void Start(Assembly app, string dataFolder)
        {
            Stop();
            AppAssembly = app;
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(Path.Combine(DataFolder, "files"));
            Directory.CreateDirectory(Path.Combine(DataFolder, "sdcard"));
            Res.Load(app);
            Provider.Providers.Open(Path.Combine(DataFolder, "providers.db"));
            Ui = new Looper();
            LauncherType = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttribute<ActivityAttribute>() is ActivityAttribute a && a.MainLauncher);
            if (LauncherType != null)
            {
                var intent = new Intent(Application.Context, LauncherType);
                intent.SetAction("android.intent.action.MAIN");
                StartActivity(intent);
            }
        }

        /// <summary>Stops the UI thread and forgets the app's windows (the app's own static state stays).</summary>
        public static void Stop()
        {
            if (Ui != null)
            {
                Ui.Quit();
                Ui = null;
            }
            Stack.Clear();
            OpenDialogs.Clear();
            OpenPopup = null;
            PendingStarts = 0;
            lock (Toasts)
            {
                Toasts.Clear();
                SentIntents.Clear();
                Crashes.Clear();
            }
        }

        public static Activity TopActivity { get { lock (Stack) return Stack.LastOrDefault(a => !a.IsFinishing) ?? Stack.LastOrDefault(); } }
        public static IReadOnlyList<Activity> Activities { get { lock (Stack) return Stack.ToList(); } }
        /// <summary>Dialogs showing, the topmost last.</summary>
        public static IReadOnlyList<Dialog> Dialogs { get { lock (OpenDialogs) return OpenDialogs.ToList(); } }
        public static bool IsUiThread { get { return Ui != null && Ui.IsCurrent; } }

        /// <summary>Posts work to the UI thread (as a tap or lifecycle step does).</summary>
        public static void Post(Action action) { Ui?.Post(action); }

        /// <summary>Runs a function on the UI thread and returns its result (exceptions are passed to the caller).</summary>
        public static T Call<T>(Func<T> f)
        {
            var ui = Ui;
            if (ui == null || ui.IsCurrent) return f();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                ui.Post(() =>
                {
                    try { result = f(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                }, false);
                done.Wait();
            }
            if (error != null) throw new InvalidOperationException(error.Message, error);
            return result;
        }

        /// <summary>Waits until the UI queue is empty and no AsyncTask work is running; false on time-out.</summary>
        public static bool WaitIdle(int timeoutMs) { return Ui == null || Ui.WaitIdle(timeoutMs); }

        public static string IdName(int id) { return Res.Name(id); }
        public static int IdOf(string name) { return Res.Id("id", name); }
        public static string ResourceName(int id) { return Res.Name(id); }

        /// <summary>Adds a contact (name, phone number, e-mail) to the phone's contacts provider.</summary>
        public static void AddContact(string name, string number, string email) { Provider.Providers.AddContact(name, number, email); }

        /// <summary>Adds an event to the phone's calendar provider.</summary>
        public static void AddCalendarEvent(string title, DateTime start, DateTime end, string description) { Provider.Providers.AddEvent(title, start, end, description); }

        internal static void Toast(string text) { lock (Toasts) Toasts.Add(text ?? string.Empty); }
        internal static void SendOut(Intent intent) { lock (Toasts) SentIntents.Add(intent); }
        internal static void Crash(Exception ex)
        {
            lock (Toasts) Crashes.Add(ex.ToString());
            Console.Error.WriteLine("app exception on UI thread: " + ex);
        }

        // ---- activity stack ----
        internal static void StartActivity(Intent intent)
        {
            var ui = Ui;
            if (ui == null) return;
            Interlocked.Increment(ref PendingStarts);
            ui.Post(() =>
            {
                Interlocked.Decrement(ref PendingStarts);
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Attach(intent);
                var below = TopActivity;
                if (below != null && below.State == Activity.LifeState.Resumed) below.PerformPause();
                lock (Stack) Stack.Add(activity);
                activity.PerformCreate();
                if (activity.IsFinishing) return;
                activity.PerformResume();
                if (below != null && below.State == Activity.LifeState.Paused) below.PerformStop();
            });
        }

        internal static void FinishActivity(Activity activity)
        {
            Ui?.Post(() =>
            {
                bool wasTop;
                lock (Stack)
                {
                    if (!Stack.Contains(activity)) return;
                    wasTop = Stack.Last() == activity;
                }
                if (activity.State == Activity.LifeState.Resumed) activity.PerformPause();
                lock (Stack) Stack.Remove(activity);
                if (wasTop && PendingStarts == 0)
                {
                    var top = TopActivity;
                    if (top != null && top.State != Activity.LifeState.Resumed && !top.IsFinishing) top.PerformResume();
                }
                activity.PerformStop();
                activity.PerformDestroy();
            });
        }

        /// <summary>The action bar's home (up) item, as the options-menu dispatch hands it over.</summary>
        public static IMenuItem HomeItem { get { return new Android.Views.MenuItem(Android.Resource.Id.Home, "home"); } }

        /// <summary>Runs a UI frame now (on the UI thread): options menus are built and lists take their rows.</summary>
        public static void RunFrame() { LayoutPass(); }

        /// <summary>The frame after each UI message: options menus are built and lists take their adapters' rows.</summary>
        internal static void LayoutPass()
        {
            var top = TopActivity;
            if (top != null && top.State == Activity.LifeState.Resumed) top.EnsureOptionsMenu();
            foreach (var a in Activities) a.LayoutViews();
            foreach (var d in Dialogs) d.LayoutViews();
        }
    }

    /// <summary>The UI thread and its message queue.</summary>
    internal sealed class Looper
    {
        readonly object gate = new object();
        readonly Queue<(Action act, bool guard)> queue = new Queue<(Action, bool)>();
        readonly Thread thread;
        bool busy = true, stop;
        int threadId;
        /// <summary>AsyncTasks started and not yet through OnPostExecute.</summary>
        public int Background;

        public Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "android-ui" };
            thread.Start();
        }

        public bool IsCurrent { get { return Environment.CurrentManagedThreadId == threadId; } }

        public void Post(Action a, bool guard = true)
        {
            lock (gate)
            {
                queue.Enqueue((a, guard));
                Monitor.PulseAll(gate);
            }
        }

        public void Quit()
        {
            lock (gate)
            {
                stop = true;
                Monitor.PulseAll(gate);
            }
        }

        void Loop()
        {
            threadId = Environment.CurrentManagedThreadId;
            while (true)
            {
                (Action act, bool guard) item;
                lock (gate)
                {
                    while (queue.Count == 0 && !stop)
                    {
                        busy = false;
                        Monitor.PulseAll(gate);
                        Monitor.Wait(gate);
                    }
                    if (stop) return;
                    item = queue.Dequeue();
                    busy = true;
                }
                Run(item.act, item.guard);
                // A frame after each message, as a real looper's traversal goes ahead of the messages queued
                // meanwhile (a load's result never finds the new screen not yet laid out and focused).
                Run(DeviceHost.LayoutPass, true);
            }
        }

        static void Run(Action a, bool guard)
        {
            if (!guard) { a(); return; }
            // Guarded work that throws is recorded as a crash, and the loop goes on to the next
            // message. On Android, an uncaught exception on the main thread ends the app's
            // process.
            try { a(); }
            catch (Exception ex) { DeviceHost.Crash(ex); }
        }

        public bool WaitIdle(int timeoutMs)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (gate)
            {
                while (queue.Count > 0 || busy || Volatile.Read(ref Background) > 0)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return false;
                    Monitor.Wait(gate, TimeSpan.FromMilliseconds(Math.Min(20, left.TotalMilliseconds)));
                }
            }
            return true;
        }
    }

    /// <summary>The app's resources: ids from its Resource class, values/layouts/menus/xml from its resource files.</summary>
    internal static class Res
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<int, (string kind, string name)> names = new Dictionary<int, (string, string)>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        static readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
        static readonly Dictionary<string, string> colors = new Dictionary<string, string>();
        static readonly object gate = new object();
        static int nextSynthetic = 0x7e000001;
        public static string Root;
        public static string PackageName = "app";
        public static readonly HashSet<string> Permissions = new HashSet<string>();

        public static void Load(Assembly app)
        {
            lock (gate)
            {
                ids.Clear(); names.Clear(); strings.Clear(); arrays.Clear(); colors.Clear(); Permissions.Clear();
                foreach (var (n, v) in new[] { ("home", Android.Resource.Id.Home), ("content", Android.Resource.Id.Content), ("button1", 0x01020019), ("button2", 0x0102001a),
                    ("button3", 0x0102001b), ("message", 0x0102000b), ("list", Android.Resource.Id.List), ("title", 0x01020016), ("summary", 0x01020010),
                    ("checkbox", 0x01020001), ("text1", 0x01020014), ("alertTitle", 0x01020300), ("date", 0x01020301), ("time", 0x01020302),
                    ("select_dialog_listview", 0x01020303), ("progress_message", 0x01020304) })
                    Add("id", n, v);
                var resType = app.GetType(app.GetName().Name + ".Resource") ?? app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
                if (resType != null)
                    foreach (var kind in resType.GetNestedTypes())
                        foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                            if (f.FieldType == typeof(int)) Add(kind.Name, f.Name, (int)f.GetValue(null));
                Root = AppContext.BaseDirectory;
                var values = Path.Combine(Root, "Resources", "values");
                if (Directory.Exists(values))
                    foreach (var file in Directory.GetFiles(values, "*.xml"))
                        foreach (var e in XDocument.Load(file).Root.Elements())
                        {
                            var name = (string)e.Attribute("name");
                            if (name == null) continue;
                            switch (e.Name.LocalName)
                            {
                                // A name defined in more than one values file keeps whichever is
                                // read last, whereas Android's resource build rejects duplicate
                                // names.
                                case "string": strings[name] = Unescape(e.Value); break;
                                case "color": colors[name] = e.Value.Trim(); break;
                                case "string-array":
                                case "array": arrays[name] = e.Elements("item").Select(i => Resolve(Unescape(i.Value))).ToArray(); break;
                            }
                        }
                var manifest = Path.Combine(Root, "Properties", "AndroidManifest.xml");
                if (File.Exists(manifest))
                {
                    var m = XDocument.Load(manifest).Root;
                    PackageName = (string)m.Attribute("package") ?? PackageName;
                    foreach (var p in m.Elements("uses-permission"))
                        Permissions.Add((string)p.Attribute(XName.Get("name", AndroidNs)));
                }
            }
        }

        static void Add(string kind, string name, int value)
        {
            if (!ids.TryGetValue(kind, out var d)) ids[kind] = d = new Dictionary<string, int>();
            d[name] = value;
            if (!names.ContainsKey(value) || string.Equals(kind, "id", StringComparison.OrdinalIgnoreCase)) names[value] = (kind, name);
        }

        public static int Id(string kind, string name)
        {
            lock (gate)
            {
                if (ids.TryGetValue(kind, out var d) && d.TryGetValue(name, out var v)) return v;
                if (kind == "id")
                {
                    var id = nextSynthetic++;
                    Add(kind, name, id);
                    return id;
                }
                return 0;
            }
        }

        public static int Find(string kind, string name)
        {
            lock (gate) return ids.TryGetValue(kind, out var d) && d.TryGetValue(name, out var v) ? v : 0;
        }

        public static string Name(int id) { lock (gate) return names.TryGetValue(id, out var n) ? n.name : null; }
        public static string Kind(int id) { lock (gate) return names.TryGetValue(id, out var n) ? n.kind : null; }

        public static string GetString(int id)
        {
            var n = Name(id);
            if (n != null && string.Equals(Kind(id), "String", StringComparison.OrdinalIgnoreCase) && strings.TryGetValue(n, out var s)) return s;
            // As on Android, a colour resource read as a string is its value coerced to text ("#aarrggbb").
            if (n != null && Kind(id) == "Color" && colors.TryGetValue(n, out var c)) return "#" + (c.Length == 7 ? "ff" : "") + c.Substring(1).ToLowerInvariant();
            // Ids that are neither app strings nor these two throw NotFoundException here, and
            // these two give fixed English text. Android returns any framework string in the
            // device's language.
            if (id == 0x0104000a) return "OK";
            if (id == 0x01040000) return "Cancel";
            throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        /// <summary>
        /// A name with no array gives an empty array, whereas Android's getStringArray throws
        /// Resources.NotFoundException for a missing resource.
        /// </summary>
        public static string[] GetArray(string name) { return arrays.TryGetValue(name, out var a) ? a : new string[0]; }

        /// <summary>Resolves an attribute value: @string/x, @android:string/ok, @array/x (joined) or a literal.</summary>
        public static string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@")) return value;
            var slash = value.IndexOf('/');
            if (slash < 0) return value;
            var kind = value.Substring(1, slash - 1).Replace("android:", "").TrimStart('+');
            var name = value.Substring(slash + 1);
            if (kind == "string")
            {
                // Any framework string other than ok and cancel resolves to its bare name here,
                // whereas Android substitutes the framework's own text, localized for the device.
                if (value.StartsWith("@android:")) return name == "ok" ? "OK" : name == "cancel" ? "Cancel" : name;
                return strings.TryGetValue(name, out var s) ? s : value;
            }
            if (kind == "color") return colors.TryGetValue(name, out var c) ? c : value;
            return value;
        }

        public static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            else s = System.Text.RegularExpressions.Regex.Replace(s, @"\s+", " ");
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static XElement Xml(string folder, int id)
        {
            var name = Name(id);
            if (name == null) return null;
            var dir = Path.Combine(Root, "Resources", folder);
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : XDocument.Load(file).Root;
        }

        public static string Attr(XElement e, string name) { return (string)e.Attribute(XName.Get(name, AndroidNs)); }

        public static int IdRef(string value)
        {
            if (string.IsNullOrEmpty(value)) return View.NoId;
            var slash = value.IndexOf('/');
            if (!value.StartsWith("@") || slash < 0) return View.NoId;
            var name = value.Substring(slash + 1);
            if (value.StartsWith("@android:")) return Find("id", name) != 0 ? Find("id", name) : Id("id", name);
            return Id("id", name);
        }
    }

    /// <summary>Builds view trees from layout XML.</summary>
    internal static class Inflation
    {
        public static View Inflate(Context context, int layoutId)
        {
            var xml = Res.Xml("layout", layoutId);
            if (xml == null) throw new Android.Views.InflateException("Layout resource #0x" + layoutId.ToString("x") + " (" + Res.Name(layoutId) + ") not found");
            return Build(context, xml);
        }

        static View Build(Context context, XElement e)
        {
            if (e.Name.LocalName == "include")
            {
                var layout = (string)e.Attribute("layout");
                // Only the include's id is carried over to the included view. Android's
                // LayoutInflater also applies the include's visibility and layout_* attributes.
                var inc = Inflate(context, Res.Find("layout", layout.Substring(layout.IndexOf('/') + 1)));
                var incId = Res.Attr(e, "id");
                if (incId != null) inc.Id = Res.IdRef(incId);
                return inc;
            }
            View v = Create(context, e);
            var id = Res.Attr(e, "id");
            if (id != null) v.Id = Res.IdRef(id);
            switch (Res.Attr(e, "visibility"))
            {
                case "gone": v.Visibility = ViewStates.Gone; break;
                case "invisible": v.Visibility = ViewStates.Invisible; break;
            }
            if (Res.Attr(e, "enabled") == "false") v.Enabled = false;
            v.LayoutGravity = Res.Attr(e, "layout_gravity");
            var tag = Res.Attr(e, "tag");
            if (tag != null) v.Tag = Res.Resolve(tag);
            if (v is TextView tv)
            {
                var text = Res.Attr(e, "text");
                if (text != null) tv.SetTextQuiet(Res.Resolve(text));
                var hint = Res.Attr(e, "hint");
                if (hint != null) tv.Hint = Res.Resolve(hint);
                var input = Res.Attr(e, "inputType") ?? "";
                if (input.Contains("Password") || Res.Attr(e, "password") == "true")
                    tv.TransformationMethod = Android.Text.Method.PasswordTransformationMethod.Instance;
                if (tv is CompoundButton cb && Res.Attr(e, "checked") == "true") cb.SetCheckedQuiet(true);
            }
            if (v is ImageView iv)
            {
                var src = Res.Attr(e, "src");
                if (src != null && src.StartsWith("@")) iv.ImageName = src.Substring(src.IndexOf('/') + 1);
            }
            if (v is ViewGroup g)
                foreach (var c in e.Elements())
                {
                    // A requestFocus element is dropped with no effect, whereas on Android it
                    // makes its parent view request focus.
                    if (c.Name.LocalName == "requestFocus") continue;
                    g.AddView(Build(context, c));
                }
            return v;
        }

        static View Create(Context c, XElement e)
        {
            var name = e.Name.LocalName;
            name = name.Substring(name.LastIndexOf('.') + 1);
            if (name == "view") name = (string)e.Attribute("class") ?? "View";
            switch (name)
            {
                case "TextView": case "CheckedTextView": return new TextView(c);
                case "Button": return new Button(c);
                case "EditText": case "AutoCompleteTextView": case "MultiAutoCompleteTextView": return new EditText(c);
                case "CheckBox": case "Switch": case "ToggleButton": case "SwitchCompat": return new CheckBox(c);
                case "RadioButton": return new RadioButton(c);
                case "ImageView": case "ImageButton": return new ImageView(c);
                case "ListView": case "GridView": case "ExpandableListView": return new ListView(c);
                case "LinearLayout": case "TableLayout": case "TableRow": return new LinearLayout(c);
                case "RelativeLayout": return new RelativeLayout(c);
                case "RadioGroup": return new RadioGroup(c);
                case "NumberPicker": return new NumberPicker(c);
                case "ScrollView": case "HorizontalScrollView": case "NestedScrollView": return new ScrollView(c);
                case "DrawerLayout": return new Android.Support.V4.Widget.DrawerLayout(c);
                case "FrameLayout": return new FrameLayout(c);
                // An unknown tag becomes a FrameLayout when it has children and a plain View
                // otherwise, whereas Android's LayoutInflater throws InflateException for a class
                // it cannot find.
                default: return e.HasElements ? new FrameLayout(c) : new View(c);
            }
        }
    }
}

namespace Android.Views
{
    public class InflateException : Exception
    {
        public InflateException(string message) : base(message) { }
    }
}
