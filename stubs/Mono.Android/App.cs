// Stand-in for the Android platform (Mono.Android): Android.App (Activity with its lifecycle, window,
// action bar, fragments, dialogs, Application.Context) and the ActivityAttribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public ActivityAttribute() { }
        public ConfigChanges ConfigurationChanges { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
    }

    public class Application : ContextWrapper
    {
        static readonly Application app = new Application();
        public static Context Context { get { return app; } }
    }

    public class Activity : ContextThemeWrapper
    {
        internal enum LifeState { Initialized, Created, Resumed, Paused, Stopped, Destroyed }
        internal LifeState State;
        Intent intent;
        FrameLayout window;
        ActionBar actionBar;
        bool noTitle;
        FragmentManager fragmentManager;
        readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();
        internal Menu OptionsMenu;
        internal bool OptionsMenuShown;

        public Activity() { window = new FrameLayout(this) { Id = Android.Resource.Id.Content }; }

        internal void Attach(Intent startIntent)
        {
            intent = startIntent;
            var attr = GetType().GetCustomAttribute<ActivityAttribute>();
            Title = attr != null && attr.Label != null ? attr.Label : GetType().Name;
            // The action bar is hidden only when the theme name contains NoTitle or NoActionBar;
            // Android decides this from the theme's attributes, not from its name.
            noTitle = attr != null && attr.Theme != null && (attr.Theme.Contains("NoTitle") || attr.Theme.Contains("NoActionBar"));
        }

        public string Title { get; set; }
        public void SetTitle(int titleId) { Title = GetString(titleId); }
        public bool IsFinishing { get; private set; }
        /// <summary>The window's content root (android:id/content).</summary>
        public View ContentRoot { get { return window; } }

        public virtual ActionBar ActionBar { get { return noTitle ? null : actionBar ?? (actionBar = new ActionBar(this)); } }
        internal ActionBar ActionBarIfAny { get { return noTitle ? null : actionBar; } }
        public virtual View CurrentFocus { get { return window.FindFocus(); } }
        public virtual FragmentManager FragmentManager { get { return fragmentManager ?? (fragmentManager = new FragmentManager(this)); } }
        public virtual Intent Intent { get { return intent; } set { intent = value; } }
        public virtual LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
        public virtual MenuInflater MenuInflater { get { return new MenuInflater(this); } }
        public virtual ScreenOrientation RequestedOrientation { get; set; }

        public T FindViewById<T>(int id) where T : View { return window.FindViewById<T>(id); }
        public View FindViewById(int id) { return window.FindViewById(id); }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            DeviceHost.FinishActivity(this);
        }

        public virtual void OnBackPressed() { Finish(); }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnRestart() { }
        protected virtual void OnDestroy() { }
        protected virtual Dialog OnCreateDialog(int id) { return null; }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        /// <summary>
        /// This stub accepts the request at any time and always returns true, unlike Android, which
        /// throws once content has been set on the window.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            if (featureId == WindowFeatures.NoTitle) noTitle = true;
            if (featureId == WindowFeatures.ActionBar) noTitle = false;
            return true;
        }

        public void RunOnUiThread(Action action)
        {
            if (DeviceHost.IsUiThread) action();
            else DeviceHost.Post(action);
        }

        public virtual void SetContentView(int layoutResID) { SetContentView(LayoutInflater.Inflate(layoutResID, null)); }
        public virtual void SetContentView(View view)
        {
            window.RemoveAllViews();
            window.AddView(view);
        }

        /// <summary>Shows the managed dialog with this id, made once by OnCreateDialog.</summary>
        public void ShowDialog(int id)
        {
            // Only OnCreateDialog is called here; there is no OnPrepareDialog step before each
            // Show, unlike Android.
            if (!managedDialogs.TryGetValue(id, out var dialog))
            {
                dialog = OnCreateDialog(id);
                if (dialog == null) return;
                managedDialogs[id] = dialog;
            }
            dialog.Show();
        }

        public void InvalidateOptionsMenu() { OptionsMenu = null; }

        // ---- lifecycle driven by DeviceHost ----
        internal void PerformCreate()
        {
            // The bundle is always null because this stub never saves or restores instance state,
            // unlike Android when it recreates an activity.
            OnCreate(null);
            State = LifeState.Created;
            OnStart();
            OnPostCreate(null);
        }

        internal void PerformResume()
        {
            if (State == LifeState.Stopped) { OnRestart(); OnStart(); }
            OnResume();
            State = LifeState.Resumed;
            fragmentManager?.Resume();
        }

        internal void PerformPause()
        {
            fragmentManager?.Pause();
            OnPause();
            State = LifeState.Paused;
        }

        internal void PerformStop()
        {
            OnStop();
            State = LifeState.Stopped;
        }

        internal void PerformDestroy()
        {
            fragmentManager?.Destroy();
            OnDestroy();
            State = LifeState.Destroyed;
            foreach (var d in DeviceHost.Dialogs.Where(d => d.Owner == this)) d.Dismiss();
            if (DeviceHost.OpenPopup != null && DeviceHost.OpenPopup.Owner == this) DeviceHost.OpenPopup = null;
        }

        internal void EnsureOptionsMenu()
        {
            if (OptionsMenu != null) return;
            var menu = new Menu(this);
            OptionsMenu = menu;
            OptionsMenuShown = OnCreateOptionsMenu(menu);
            if (fragmentManager != null)
                foreach (var f in fragmentManager.Active.Where(f => f.HasOptionsMenu))
                {
                    f.OnCreateOptionsMenu(menu, MenuInflater);
                    OptionsMenuShown = true;
                }
        }

        /// <summary>An options-menu (or action-bar home) item picked: the activity first, then its fragments.</summary>
        public bool PerformOptionsItemSelected(IMenuItem item)
        {
            if (OnOptionsItemSelected(item)) return true;
            if (fragmentManager != null)
                foreach (var f in fragmentManager.Active.Where(f => f.HasOptionsMenu).ToList())
                    if (f.OnOptionsItemSelected(item)) return true;
            return false;
        }

        /// <summary>The visible options-menu items.</summary>
        public IReadOnlyList<IMenuItem> OptionsMenuItems
        {
            get { return OptionsMenu != null && OptionsMenuShown ? OptionsMenu.Items.Where(i => i.IsVisible).ToList() : new List<IMenuItem>(); }
        }

        internal void LayoutViews()
        {
            window.RefreshLists();
            actionBar?.CustomView?.RefreshLists();
            // As a window does in touch mode: when nothing has focus, the first shown text field takes it.
            if (State == LifeState.Resumed && window.FindFocus() == null)
                window.FirstFocusable()?.RequestFocus();
        }
    }

    public class ListActivity : Activity { }

    public class ActionBar : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<Tab> tabs = new List<Tab>();
        ActionBarNavigationMode mode;
        int savedTab = -1;
        string title;
        internal ActionBar(Activity activity) { this.activity = activity; }

        public View CustomView { get; private set; }
        public bool ShowsCustomView { get; private set; }
        public bool ShowsTitle { get; private set; } = true;
        public bool ShowsHome { get; private set; } = true;
        public bool HomeAsUp { get; private set; }
        public string Title { get { return title ?? activity.Title; } set { title = value; } }
        public Tab SelectedTab { get; private set; }
        public int TabCount { get { return tabs.Count; } }
        public Tab GetTabAt(int index) { return tabs[index]; }

        public ActionBarNavigationMode NavigationMode
        {
            get { return mode; }
            set
            {
                if (mode == value) return;
                if (mode == ActionBarNavigationMode.Tabs)
                {
                    savedTab = SelectedTab != null ? SelectedTab.Position : -1;
                    SelectTab(null);
                }
                mode = value;
                if (mode == ActionBarNavigationMode.Tabs && savedTab >= 0 && savedTab < tabs.Count)
                {
                    SelectTab(tabs[savedTab]);
                    savedTab = -1;
                }
            }
        }

        public void AddTab(Tab tab)
        {
            bool first = tabs.Count == 0;
            tab.Position = tabs.Count;
            tabs.Add(tab);
            if (first)
            {
                if (mode == ActionBarNavigationMode.Tabs) SelectTab(tab);
                else savedTab = 0;
            }
        }

        public Tab NewTab() { return new Tab(this); }

        public void RemoveAllTabs()
        {
            tabs.Clear();
            SelectedTab = null;
            savedTab = -1;
        }

        public void SelectTab(Tab tab)
        {
            if (mode != ActionBarNavigationMode.Tabs)
            {
                savedTab = tab != null ? tab.Position : -1;
                return;
            }
            if (SelectedTab == tab)
            {
                tab?.RaiseReselected();
                return;
            }
            var old = SelectedTab;
            SelectedTab = tab;
            old?.RaiseUnselected();
            tab?.RaiseSelected();
        }

        public void SetCustomView(int resId) { CustomView = activity.LayoutInflater.Inflate(resId, null); }
        public void SetCustomView(View view) { CustomView = view; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { HomeAsUp = showHomeAsUp; }
        public void SetDisplayShowCustomEnabled(bool showCustom) { ShowsCustomView = showCustom; }
        public void SetDisplayShowHomeEnabled(bool showHome) { ShowsHome = showHome; }
        public void SetDisplayShowTitleEnabled(bool showTitle) { ShowsTitle = showTitle; }
        /// <summary>
        /// Icons are ignored in this stub, while Android shows them on the action bar.
        /// </summary>
        public void SetIcon(Drawable icon) { }
        public void SetIcon(int resId) { }
        public void SetTitle(int resId) { title = activity.GetString(resId); }
        public void SetTitle(string text) { title = text; }

        public class Tab : Java.Lang.Object
        {
            readonly ActionBar bar;
            internal Tab(ActionBar bar) { this.bar = bar; }
            public int Position { get; internal set; } = -1;
            public string Text { get; private set; }
            public Tab SetText(int resId) { Text = bar.activity.GetString(resId); return this; }
            public Tab SetText(string text) { Text = text; return this; }
            public event EventHandler<TabEventArgs> TabSelected;
            public event EventHandler<TabEventArgs> TabUnselected;
            public event EventHandler<TabEventArgs> TabReselected;
            /// <summary>
            /// Each event gets its own new transaction, and nothing commits it unless the handler
            /// does. Android shares one transaction across the unselected and selected events and
            /// commits it after the handlers if it is not empty.
            /// </summary>
            internal void RaiseSelected() { TabSelected?.Invoke(this, new TabEventArgs(bar.activity.FragmentManager.BeginTransaction())); }
            internal void RaiseUnselected() { TabUnselected?.Invoke(this, new TabEventArgs(bar.activity.FragmentManager.BeginTransaction())); }
            internal void RaiseReselected() { TabReselected?.Invoke(this, new TabEventArgs(bar.activity.FragmentManager.BeginTransaction())); }
        }

        public class TabEventArgs : EventArgs
        {
            internal TabEventArgs(FragmentTransaction ft) { FragmentTransaction = ft; }
            public FragmentTransaction FragmentTransaction { get; private set; }
        }
    }

    public enum ActionBarNavigationMode
    {
        Standard = 0,
        List = 1,
        Tabs = 2,
    }

    // ---- fragments ----
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public Activity Activity { get; internal set; }
        public FragmentManager FragmentManager { get { return Activity?.FragmentManager; } }
        public View View { get; internal set; }
        internal bool HasOptionsMenu;
        internal bool Resumed;
        /// <summary>
        /// Text comes from the application context even when the fragment is not attached. Android
        /// throws IllegalStateException in that case.
        /// </summary>
        public string GetString(int resId) { return Application.Context.GetString(resId); }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual void SetHasOptionsMenu(bool hasMenu)
        {
            HasOptionsMenu = hasMenu;
            Activity?.InvalidateOptionsMenu();
        }
        public virtual void StartActivity(Intent intent) { Activity.StartActivity(intent); }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        internal readonly Dictionary<int, Fragment> Containers = new Dictionary<int, Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }
        internal IEnumerable<Fragment> Active { get { return Containers.Values.ToList(); } }
        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }

        internal void Replace(int containerId, Fragment fragment)
        {
            // A replace for a destroyed activity is dropped here without a sound, when the posted
            // operation runs. Android throws when such a transaction is committed.
            if (activity.State == Activity.LifeState.Destroyed) return;
            if (Containers.TryGetValue(containerId, out var old)) Remove(old);
            var container = activity.FindViewById<ViewGroup>(containerId);
            fragment.Activity = activity;
            Containers[containerId] = fragment;
            fragment.OnCreate(null);
            var view = fragment.OnCreateView(activity.LayoutInflater, container, null);
            fragment.View = view;
            if (container != null)
            {
                // Every child view of the container is cleared, while Android's replace removes
                // only the fragments added to that container.
                container.RemoveAllViews();
                if (view != null) container.AddView(view);
            }
            fragment.OnActivityCreated(null);
            fragment.OnStart();
            if (activity.State == Activity.LifeState.Resumed)
            {
                fragment.OnResume();
                fragment.Resumed = true;
            }
            activity.InvalidateOptionsMenu();
        }

        void Remove(Fragment f)
        {
            if (f.Resumed) { f.OnPause(); f.Resumed = false; }
            f.OnStop();
            f.OnDestroyView();
            f.OnDestroy();
            foreach (var k in Containers.Where(kv => kv.Value == f).Select(kv => kv.Key).ToList()) Containers.Remove(k);
            if (f.View != null && f.View.Parent is ViewGroup p) p.RemoveView(f.View);
        }

        internal void Resume()
        {
            foreach (var f in Active.Where(f => !f.Resumed)) { f.OnResume(); f.Resumed = true; }
        }

        internal void Pause()
        {
            foreach (var f in Active.Where(f => f.Resumed)) { f.OnPause(); f.Resumed = false; }
        }

        internal void Destroy()
        {
            foreach (var f in Active) Remove(f);
        }
    }

    /// <summary>Commit runs the operations on the UI thread's next turn, as on a phone.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        static int nextId;
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            ops.Add(() => manager.Replace(containerViewId, fragment));
            return this;
        }

        public int Commit()
        {
            var todo = ops.ToList();
            ops.Clear();
            if (todo.Count > 0) DeviceHost.Post(() => { foreach (var op in todo) op(); });
            // The result is just an increasing counter, since this stub keeps no back stack.
            // Android returns the back-stack entry id, or a negative value when the transaction
            // was not added to the back stack.
            return ++nextId;
        }
    }

    // ---- dialogs ----
    public class Dialog : Java.Lang.Object
    {
        internal readonly Context Context;
        internal readonly FrameLayout Root;
        bool noTitle;
        internal bool Cancelable = true;

        public Dialog(Context context)
        {
            Context = context;
            Root = new FrameLayout(context) { Id = Android.Resource.Id.Content };
        }

        internal Activity Owner { get { return Context as Activity; } }
        public bool IsShowing { get; private set; }
        /// <summary>The title shown (null when the window has no title).</summary>
        public string Title { get; private set; }
        public bool HasTitle { get { return !noTitle && !string.IsNullOrEmpty(Title); } }
        /// <summary>The dialog's content view tree.</summary>
        public View ContentRoot { get { return Root; } }
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public T FindViewById<T>(int id) where T : View { return Root.FindViewById<T>(id); }
        public bool RequestWindowFeature(int featureId)
        {
            if (featureId == (int)WindowFeatures.NoTitle) noTitle = true;
            return true;
        }
        public virtual void SetContentView(int layoutResID) { SetContentView(Inflation.Inflate(Context, layoutResID)); }
        public virtual void SetContentView(View view)
        {
            Root.RemoveAllViews();
            Root.AddView(view);
        }
        public virtual void SetTitle(int titleId) { Title = Context.GetString(titleId); }
        public void SetTitle(string title) { Title = title; }
        public virtual void SetCancelable(bool flag) { Cancelable = flag; }
        /// <summary>
        /// Touches outside the dialog are not modelled, so this flag has no effect here, unlike
        /// Android, where it decides whether such a touch cancels the dialog.
        /// </summary>
        public virtual void SetCanceledOnTouchOutside(bool cancel) { }

        public virtual void Show()
        {
            if (IsShowing) return;
            // Showing a dialog for a destroyed activity does nothing here; Android throws a
            // BadTokenException.
            if (Owner != null && Owner.State == Activity.LifeState.Destroyed) return;
            IsShowing = true;
            lock (DeviceHost.OpenDialogs) DeviceHost.OpenDialogs.Add(this);
            OnStart();
        }

        protected virtual void OnStart() { }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            lock (DeviceHost.OpenDialogs) DeviceHost.OpenDialogs.Remove(this);
            // Listeners run at once on the calling thread here, while Android delivers the dismiss
            // message through the dialog's handler later.
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            // CancelEvent fires on every call, even when the dialog is not showing. Android sends
            // its cancel message only once per showing.
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public virtual void OnBackPressed()
        {
            if (Cancelable) Cancel();
        }

        internal void LayoutViews() { Root.RefreshLists(); }
    }

    public class AlertDialog : Dialog
    {
        internal TextView MessageView;
        internal LinearLayout ButtonBar;
        internal ListView ItemList;
        internal readonly LinearLayout Panel;

        public AlertDialog(Context context) : base(context)
        {
            Panel = new LinearLayout(context);
            MessageView = new TextView(context) { Id = 0x0102000b, Visibility = ViewStates.Gone };
            ItemList = new ListView(context) { Id = 0x01020303, Visibility = ViewStates.Gone };
            ButtonBar = new LinearLayout(context);
            Panel.AddView(MessageView);
            Panel.AddView(ItemList);
            Panel.AddView(ButtonBar);
            SetContentView(Panel);
        }

        public virtual void SetMessage(string message)
        {
            MessageView.Text = message;
            MessageView.Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>The button for DialogButtonPositive (-1), Negative (-2) or Neutral (-3), or null.</summary>
        public Button GetButton(int whichButton)
        {
            // Any value other than -1 or -2 gives the neutral button. Buttons exist as soon as the
            // dialog is created. Android returns null for other values, and null for all buttons
            // before the dialog has been shown.
            return ButtonBar.FindViewById<Button>(whichButton == -1 ? 0x01020019 : whichButton == -2 ? 0x0102001a : 0x0102001b);
        }

        internal void AddButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = new Button(Context) { Id = which == -1 ? 0x01020019 : which == -2 ? 0x0102001a : 0x0102001b, Text = text };
            b.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            ButtonBar.AddView(b);
        }

        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            ItemList.Visibility = ViewStates.Visible;
            ItemList.Adapter = new TextListAdapter(Context, items);
            ItemList.ItemClick += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(e.Position));
                Dismiss();
            };
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title, message;
            bool cancelable = true;
            readonly List<(int which, string text, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();
            string[] items;
            EventHandler<DialogClickEventArgs> itemsHandler;

            public Builder(Context context) { this.context = context; }
            public virtual AlertDialog Create()
            {
                var d = new AlertDialog(context);
                d.SetTitle(title);
                d.SetMessage(message);
                d.Cancelable = cancelable;
                if (items != null) d.SetItems(items, itemsHandler);
                foreach (var b in buttons.OrderBy(b => b.which)) d.AddButton(b.which, b.text, b.handler);
                return d;
            }
            public virtual AlertDialog Show()
            {
                var d = Create();
                d.Show();
                return d;
            }
            public virtual Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            /// <summary>
            /// The icon is ignored in this stub, while Android shows it in the dialog title.
            /// </summary>
            public virtual Builder SetIcon(int iconId) { return this; }
            public virtual Builder SetMessage(int messageId) { message = context.GetString(messageId); return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public virtual Builder SetTitle(int titleId) { title = context.GetString(titleId); return this; }
            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetButton(-1, context.GetString(textId), handler); }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return SetButton(-1, text, handler); }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetButton(-2, context.GetString(textId), handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return SetButton(-2, text, handler); }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; itemsHandler = handler; return this; }
            Builder SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.RemoveAll(b => b.which == which);
                buttons.Add((which, text, handler));
                return this;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        /// <summary>
        /// No progress indicator is drawn; this is a plain alert dialog, while Android shows a
        /// spinner or bar with the message.
        /// </summary>
        public ProgressDialog(Context context) : base(context) { }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> callback;
        readonly TextView dateView;
        public int Year { get; private set; }
        public int MonthOfYear { get; private set; }
        public int DayOfMonth { get; private set; }

        /// <summary>monthOfYear is zero-based, as on Android.</summary>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            callback = callBack;
            dateView = new TextView(context) { Id = 0x01020301 };
            Panel.AddView(dateView, 0);
            UpdateDate(year, monthOfYear, dayOfMonth);
            AddButton(-1, context.GetString(0x0104000a), (s, e) => callback?.Invoke(this, new DateSetEventArgs(Year, MonthOfYear, DayOfMonth)));
            AddButton(-2, context.GetString(0x01040000), null);
        }

        public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
        {
            Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth;
            dateView.Text = string.Format("{0:D4}-{1:D2}-{2:D2}", year, monthOfYear + 1, dayOfMonth);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public int Year { get; private set; }
            public int MonthOfYear { get; private set; }
            public int DayOfMonth { get; private set; }
            public DateTime Date { get { return new DateTime(Year, MonthOfYear + 1, DayOfMonth); } }
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        readonly EventHandler<TimeSetEventArgs> callback;
        readonly TextView timeView;
        public int HourOfDay { get; private set; }
        public int Minute { get; private set; }
        public bool Is24HourView { get; private set; }

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            callback = callBack;
            Is24HourView = is24HourView;
            timeView = new TextView(context) { Id = 0x01020302 };
            Panel.AddView(timeView, 0);
            UpdateTime(hourOfDay, minute);
            AddButton(-1, context.GetString(0x0104000a), (s, e) => callback?.Invoke(this, new TimeSetEventArgs(HourOfDay, Minute)));
            AddButton(-2, context.GetString(0x01040000), null);
        }

        public void UpdateTime(int hourOfDay, int minute)
        {
            HourOfDay = hourOfDay; Minute = minute;
            timeView.Text = string.Format("{0:D2}:{1:D2}", hourOfDay, minute);
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; private set; }
            public int Minute { get; private set; }
        }
    }

    /// <summary>Rows of plain text (android:id/text1), for dialog item lists.</summary>
    internal sealed class TextListAdapter : BaseAdapter<string>
    {
        readonly Context context;
        readonly string[] items;
        public TextListAdapter(Context context, string[] items) { this.context = context; this.items = items ?? new string[0]; }
        public override string this[int position] { get { return items[position]; } }
        public override int Count { get { return items.Length; } }
        public override long GetItemId(int position) { return position; }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return new TextView(context) { Id = 0x01020014, Text = items[position] };
        }
    }
}
