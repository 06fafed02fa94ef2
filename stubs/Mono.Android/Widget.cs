// Stand-in for the Android platform (Mono.Android): Android.Widget. Widgets keep their state and raise
// their events when the device acts on them; a ListView takes its rows from the adapter's GetView on the
// next UI frame after the adapter is set or NotifyDataSetChanged is called.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// The duration argument is ignored in this stub, and Show only hands the text to
        /// DeviceHost; on Android the duration sets how long the toast stays on screen.
        /// </summary>
        public static Toast MakeText(Context context, int resId, ToastLength duration) { return new Toast(context.GetString(resId)); }
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public virtual void Show() { DeviceHost.Toast(text); }
    }

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }

        public string Text
        {
            get { return text; }
            set
            {
                var before = text.Length;
                text = value ?? "";
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text, 0, before, text.Length));
            }
        }

        public string Hint { get; set; }
        public virtual Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }
        public bool IsPassword { get { return TransformationMethod is Android.Text.Method.PasswordTransformationMethod; } }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        internal void SetTextQuiet(string value) { text = value ?? ""; }
        public virtual void SetText(int resid) { Text = Context.GetString(resid); }
        /// <summary>
        /// These four setters do nothing in this stub, and Hint is only stored; on Android they
        /// change how the text is drawn.
        /// </summary>
        public virtual void SetCursorVisible(bool visible) { }
        public virtual void SetTextColor(Android.Graphics.Color color) { }
        public virtual void SetTextSize(Android.Util.ComplexUnitType unit, float size) { }
        public virtual void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }

        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && this is RadioButton && Parent is RadioGroup g)
                    for (int i = 0; i < g.ChildCount; i++)
                        if (g.GetChildAt(i) is RadioButton r && r != this) r.Checked = false;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal void SetCheckedQuiet(bool value) { isChecked = value; }
        public virtual void Toggle() { Checked = !Checked; }

        /// <summary>A tap toggles the state first, then runs the click listener.</summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        /// <summary>Name of the drawable shown (nothing draws here).</summary>
        public string ImageName { get; internal set; }
        public virtual void SetImageResource(int resId) { ImageName = Res.Name(resId); }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
    }

    public class NumberPicker : LinearLayout
    {
        int min, max, value;
        string[] displayed;
        public NumberPicker(Context context) : base(context) { }
        /// <summary>
        /// Android throws for a negative minimum or maximum; this stub has no such check and only
        /// pulls the other bound along and re-clamps Value.
        /// </summary>
        public virtual int MinValue { get { return min; } set { min = value; if (max < min) max = min; Value = this.value; } }
        public virtual int MaxValue { get { return max; } set { max = value; if (min > max) min = max; Value = this.value; } }
        public virtual bool WrapSelectorWheel { get; set; } = true;
        /// <summary>
        /// Unlike Android, where setting Value does not notify the change listener and an
        /// out-of-range value wraps while WrapSelectorWheel is on, this stub always clamps to
        /// MinValue..MaxValue and raises ValueChanged whenever the value changes.
        /// </summary>
        public virtual int Value
        {
            get { return value; }
            set
            {
                var v = Math.Max(min, Math.Min(max, value));
                if (v == this.value) return;
                var old = this.value;
                this.value = v;
                ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, v));
            }
        }
        public virtual void SetDisplayedValues(string[] displayedValues) { displayed = displayedValues; }
        public string[] GetDisplayedValues() { return displayed; }
        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(int oldVal, int newVal) { OldVal = oldVal; NewVal = newVal; }
            public int OldVal { get; private set; }
            public int NewVal { get; private set; }
        }
    }

    // ---- adapters and lists ----
    public interface IAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal readonly List<WeakReference<ListView>> Observers = new List<WeakReference<ListView>>();
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual Java.Lang.Object GetItem(int position) { return null; }
        public virtual bool IsEnabled(int position) { return true; }
        public virtual bool HasStableIds { get { return false; } }

        public virtual void NotifyDataSetChanged()
        {
            lock (Observers)
                foreach (var w in Observers)
                    if (w.TryGetTarget(out var list)) list.Dirty = true;
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        public abstract T this[int position] { get; }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public abstract void SetSelection(int position);
        public int SelectedItemPosition { get; protected set; } = -1;

        public bool PerformItemClick(View view, int position, long id)
        {
            var h = ItemClick;
            if (h == null) return false;
            h(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        public abstract T Adapter { get; set; }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        /// <summary>
        /// This does nothing in this stub; on Android the list scrolls.
        /// </summary>
        public virtual void SmoothScrollToPosition(int position) { }
    }

    /// <summary>Its children are the rows the adapter rendered at the last frame.</summary>
    public class ListView : AbsListView
    {
        IListAdapter adapter;
        internal volatile bool Dirty;
        public ListView(Context context) : base(context) { }

        public override IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter is BaseAdapter old) lock (old.Observers) old.Observers.RemoveAll(w => !w.TryGetTarget(out var l) || l == this);
                adapter = value;
                if (adapter is BaseAdapter b) lock (b.Observers) b.Observers.Add(new WeakReference<ListView>(this));
                Dirty = true;
            }
        }

        public override void SetSelection(int position) { SelectedItemPosition = position; }

        internal override void RefreshLists()
        {
            if (Dirty)
            {
                Dirty = false;
                RemoveAllViews();
                if (adapter != null)
                    for (int i = 0; i < adapter.Count; i++)
                    {
                        // This stub builds a row for every item, always with a null convertView;
                        // an Android ListView builds only the rows that fit on screen and passes
                        // recycled views back in.
                        var row = adapter.GetView(i, null, this);
                        if (row != null) AddView(row);
                    }
            }
            base.RefreshLists();
        }

        /// <summary>A tap on row <paramref name="position"/>.</summary>
        public bool TapRow(int position)
        {
            if (adapter == null || position < 0 || position >= adapter.Count || !adapter.IsEnabled(position)) return false;
            return PerformItemClick(GetChildAt(position), position, adapter.GetItemId(position));
        }
    }

    // ---- popup menu ----
    public class PopupMenu : Java.Lang.Object
    {
        readonly Context context;
        readonly Menu menu;
        public PopupMenu(Context context, View anchor)
        {
            this.context = context;
            Anchor = anchor;
            menu = new Menu(context);
        }

        public View Anchor { get; private set; }
        internal Android.App.Activity Owner { get { return context as Android.App.Activity; } }
        public virtual IMenu Menu { get { return menu; } }
        public event EventHandler<DismissEventArgs> DismissEvent;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        /// <summary>The visible items.</summary>
        public IReadOnlyList<IMenuItem> Items { get { return menu.Items.Where(i => i.IsVisible).ToList(); } }

        public virtual void Inflate(int menuRes) { new MenuInflater(context).Inflate(menuRes, menu); }
        public virtual void Show() { DeviceHost.OpenPopup = this; }

        public virtual void Dismiss()
        {
            if (DeviceHost.OpenPopup != this) return;
            DeviceHost.OpenPopup = null;
            DismissEvent?.Invoke(this, new DismissEventArgs(this));
        }

        /// <summary>A tap on a menu item: the listener runs, then the popup closes.</summary>
        public void PerformItemClick(IMenuItem item)
        {
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(item));
            Dismiss();
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu) { Menu = menu; }
            public PopupMenu Menu { get; private set; }
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(IMenuItem item) { Item = item; Handled = true; }
            public IMenuItem Item { get; private set; }
            public bool Handled { get; set; }
        }
    }
}
