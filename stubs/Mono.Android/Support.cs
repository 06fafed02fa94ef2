// Stand-in for the Android platform (Mono.Android and the Android Support libraries): Android.Manifest,
// Android.Resource, Android.Preferences (preference screens from the app's xml resources) and
// Android.Support.V4 (permissions granted as the app's manifest declares them, DrawerLayout,
// ActionBarDrawerToggle).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string ReadCalendar = "android.permission.READ_CALENDAR";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string Internet = "android.permission.INTERNET";
        }
    }

    /// <summary>Framework resources (android.R).</summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 0x0102002c;
            public const int Content = 0x01020002;
            public const int List = 0x0102000a;
        }
    }
}

namespace Android.Preferences
{
    public class Preference : Java.Lang.Object
    {
        string summary;
        bool enabled = true;
        internal PreferenceActivity Screen;
        public Preference(Context context) { Context = context; }
        public Context Context { get; private set; }
        public virtual string Key { get; set; }
        public string Title { get; set; }
        public string Summary { get { return summary; } set { summary = value; Changed(); } }
        public virtual bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public virtual IOnPreferenceChangeListener OnPreferenceChangeListener { get; set; }
        public interface IOnPreferenceChangeListener
        {
            bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue);
        }

        protected bool CallChangeListener(Java.Lang.Object newValue)
        {
            var l = OnPreferenceChangeListener;
            return l == null || l.OnPreferenceChange(this, newValue);
        }

        internal void Changed() { Screen?.PreferencesChanged(); }
        internal virtual void Init(System.Xml.Linq.XElement e) { }
        /// <summary>A tap on the preference's row.</summary>
        protected internal virtual void OnClick() { }
        internal virtual void BindRow(LinearLayout row) { }
    }

    public class PreferenceCategory : Preference
    {
        public PreferenceCategory(Context context) : base(context) { }
    }

    public class TwoStatePreference : Preference
    {
        bool isChecked;
        public TwoStatePreference(Context context) : base(context) { }
        /// <summary>
        /// The value is kept only in memory. Android's preferences also persist it to
        /// SharedPreferences under Key.
        /// </summary>
        public virtual bool Checked { get { return isChecked; } set { isChecked = value; Changed(); } }
        internal override void Init(System.Xml.Linq.XElement e) { isChecked = Res.Attr(e, "defaultValue") == "true"; }
        protected internal override void OnClick()
        {
            var v = !Checked;
            if (CallChangeListener(v)) Checked = v;
        }
        internal override void BindRow(LinearLayout row)
        {
            var cb = new CheckBox(Context) { Id = 0x01020001, Enabled = Enabled };
            cb.SetCheckedQuiet(Checked);
            row.AddView(cb);
        }
    }

    public class CheckBoxPreference : TwoStatePreference
    {
        public CheckBoxPreference(Context context) : base(context) { }
    }

    public class DialogPreference : Preference
    {
        public DialogPreference(Context context) : base(context) { }
        public string DialogTitle { get; set; }
    }

    public class ListPreference : DialogPreference
    {
        string[] entries = new string[0], entryValues = new string[0];
        string value;
        public ListPreference(Context context) : base(context) { }

        /// <summary>
        /// The value is kept only in memory. Android's ListPreference also persists it to
        /// SharedPreferences under Key.
        /// </summary>
        public virtual string Value { get { return value; } set { this.value = value; Changed(); } }
        public string Entry { get { var i = Array.IndexOf(entryValues, value); return i >= 0 && i < entries.Length ? entries[i] : null; } }
        public void SetEntries(string[] entries) { this.entries = entries ?? new string[0]; }
        public void SetEntryValues(string[] entryValues) { this.entryValues = entryValues ?? new string[0]; }
        public virtual void SetValueIndex(int index) { Value = entryValues[index]; }

        internal override void Init(System.Xml.Linq.XElement e)
        {
            var en = Res.Attr(e, "entries");
            if (en != null) entries = Res.GetArray(en.Substring(en.IndexOf('/') + 1));
            var ev = Res.Attr(e, "entryValues");
            if (ev != null) entryValues = Res.GetArray(ev.Substring(ev.IndexOf('/') + 1));
            value = Res.Resolve(Res.Attr(e, "defaultValue"));
            DialogTitle = Res.Resolve(Res.Attr(e, "dialogTitle")) ?? Title;
        }

        /// <summary>Opens the list of entries; picking one calls the change listener and, if it agrees, stores the value.</summary>
        protected internal override void OnClick()
        {
            var b = new AlertDialog.Builder(Screen ?? Context);
            b.SetTitle(DialogTitle ?? Title);
            b.SetItems(entries, (s, e) =>
            {
                var v = entryValues[e.Which];
                if (CallChangeListener(v)) Value = v;
            });
            b.SetNegativeButton(Context.GetString(0x01040000), null);
            b.Show();
        }
    }

    public class PreferenceActivity : ListActivity
    {
        readonly List<Preference> preferences = new List<Preference>();
        ListView list;
        PreferenceAdapter adapter;

        /// <summary>Reads the preference screen XML and shows its preferences as rows of android:id/list.</summary>
        public virtual void AddPreferencesFromResource(int preferencesResId)
        {
            var xml = Res.Xml("xml", preferencesResId);
            if (xml == null) throw new InflateException("XML resource #0x" + preferencesResId.ToString("x") + " not found");
            foreach (var e in xml.Descendants())
            {
                Preference p;
                switch (e.Name.LocalName.Substring(e.Name.LocalName.LastIndexOf('.') + 1))
                {
                    case "CheckBoxPreference": case "SwitchPreference": p = new CheckBoxPreference(this); break;
                    case "ListPreference": p = new ListPreference(this); break;
                    case "PreferenceCategory": p = new PreferenceCategory(this); break;
                    default: p = new Preference(this); break;
                }
                p.Key = Res.Attr(e, "key");
                p.Title = Res.Resolve(Res.Attr(e, "title"));
                p.Summary = Res.Resolve(Res.Attr(e, "summary"));
                if (Res.Attr(e, "enabled") == "false") p.Enabled = false;
                p.Init(e);
                p.Screen = this;
                preferences.Add(p);
            }
            if (list == null)
            {
                list = new ListView(this) { Id = Android.Resource.Id.List };
                adapter = new PreferenceAdapter(this, preferences);
                list.Adapter = adapter;
                list.ItemClick += (s, e) => preferences[e.Position].OnClick();
                SetContentView(list);
            }
            adapter.NotifyDataSetChanged();
        }

        public virtual Preference FindPreference(string key) { return preferences.FirstOrDefault(p => p.Key == key); }
        public IReadOnlyList<Preference> Preferences { get { return preferences; } }
        internal void PreferencesChanged() { adapter?.NotifyDataSetChanged(); }

        sealed class PreferenceAdapter : BaseAdapter<Preference>
        {
            readonly Context context;
            readonly List<Preference> items;
            public PreferenceAdapter(Context context, List<Preference> items) { this.context = context; this.items = items; }
            public override Preference this[int position] { get { return items[position]; } }
            public override int Count { get { return items.Count; } }
            public override long GetItemId(int position) { return position; }
            public override bool IsEnabled(int position) { return items[position].Enabled && !(items[position] is PreferenceCategory); }
            /// <summary>
            /// convertView is ignored, so a new row is built on every call instead of reusing the
            /// old one.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var p = items[position];
                var row = new LinearLayout(context) { Enabled = p.Enabled };
                row.AddView(new TextView(context) { Id = 0x01020016, Text = p.Title, Enabled = p.Enabled });
                if (!string.IsNullOrEmpty(p.Summary)) row.AddView(new TextView(context) { Id = 0x01020010, Text = p.Summary, Enabled = p.Enabled });
                p.BindRow(row);
                return row;
            }
        }
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>Granted when the app's manifest declares the permission.</summary>
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            // Any permission the manifest declares counts as granted here, with no user choice. On
            // Android 6.0 and later, real dangerous permissions such as CALL_PHONE or
            // READ_CONTACTS stay denied until the user grants them at runtime.
            return Res.Permissions.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
        }

        /// <summary>Answers on the UI thread's next turn: what the manifest declares is granted.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            // No system dialog is shown, so the user never gets to decide. Each result is simply
            // the manifest check above.
            var results = permissions.Select(p => CheckSelfPermission(activity, p)).ToArray();
            DeviceHost.Post(() => (activity as IOnRequestPermissionsResultCallback)?.OnRequestPermissionsResult(requestCode, permissions, results));
        }

        /// <summary>
        /// This stub always returns false. Android returns true after the user has denied the
        /// permission once without choosing not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) { return false; }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        readonly Android.Support.V4.Widget.DrawerLayout drawer;
        /// <summary>
        /// The drawer image and the two content-description resources are ignored. The activity is
        /// also ignored.
        /// </summary>
        public ActionBarDrawerToggle(Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
        }

        /// <summary>The action bar's home item toggles the drawer.</summary>
        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != Android.Resource.Id.Home || drawer == null) return false;
            var d = drawer.Drawers.FirstOrDefault();
            if (d == null) return false;
            if (drawer.IsDrawerOpen(d)) drawer.CloseDrawer(d);
            else drawer.OpenDrawer(d);
            return true;
        }

        /// <summary>
        /// This stub does nothing. The support library's SyncState updates the home indicator to
        /// match whether the drawer is open.
        /// </summary>
        public virtual void SyncState() { }
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>Its children with android:layout_gravity are drawers, shown only while open.</summary>
    public class DrawerLayout : ViewGroup
    {
        readonly HashSet<View> open = new HashSet<View>();
        IDrawerListener listener;
        public DrawerLayout(Context context) : base(context) { }

        public interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public IEnumerable<View> Drawers
        {
            get
            {
                for (int i = 0; i < ChildCount; i++)
                    if (GetChildAt(i).LayoutGravity != null) yield return GetChildAt(i);
            }
        }

        public virtual void SetDrawerListener(IDrawerListener listener) { this.listener = listener; }
        public virtual bool IsDrawerOpen(View drawer) { return drawer != null && open.Contains(drawer); }

        public virtual void OpenDrawer(View drawer)
        {
            // The listener is called at once, and only with OnDrawerOpened. The real DrawerLayout
            // animates the drawer and also reports OnDrawerSlide and OnDrawerStateChanged.
            if (drawer == null || !open.Add(drawer)) return;
            listener?.OnDrawerOpened(drawer);
        }

        public virtual void CloseDrawer(View drawer)
        {
            if (drawer == null || !open.Remove(drawer)) return;
            listener?.OnDrawerClosed(drawer);
        }
    }
}
