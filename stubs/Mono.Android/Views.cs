// Stand-in for the Android platform (Mono.Android): Android.Views (View, ViewGroup, inflaters, menus),
// Android.Views.InputMethods, Android.Graphics, Android.Text and Android.Util.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
        Progress = 2,
        ActionBar = 8,
        ActionBarOverlay = 9,
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 0x20000,
        AfterDescendants = 0x40000,
        BlockDescendants = 0x60000,
    }

    public class ContextThemeWrapper : ContextWrapper { }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        sealed class Token : Java.Lang.Object, Android.OS.IBinder { }
        static readonly Token token = new Token();
        bool focused;

        public View(Context context) { Context = context; }
        public Context Context { get; private set; }
        public virtual int Id { get; set; } = NoId;
        public ViewGroup Parent { get; internal set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Focusable { get; set; } = true;
        public bool IsFocused { get { return focused; } }
        public virtual Java.Lang.Object Tag { get; set; }
        /// <summary>
        /// This stub always returns one shared token. Android returns null while the view is not
        /// attached to a window.
        /// </summary>
        public virtual Android.OS.IBinder WindowToken { get { return token; } }
        /// <summary>android:layout_gravity from the layout (a drawer child has start/left/right/end).</summary>
        public string LayoutGravity { get; internal set; }
        /// <summary>True when this view and all its parents are visible (and not in a closed drawer).</summary>
        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent)
                {
                    if (v.Visibility != ViewStates.Visible) return false;
                    if (v.Parent is Android.Support.V4.Widget.DrawerLayout d && v.LayoutGravity != null && !d.IsDrawerOpen(v)) return false;
                }
                return true;
            }
        }

        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            var h = Click;
            if (h == null) return false;
            h(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Unlike Android, which returns null when asked for NoId, a view whose Id is still NoId
        /// matches here.
        /// </summary>
        public virtual View FindViewById(int id) { return id == Id ? this : null; }
        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
        internal virtual View FindFocus() { return focused ? this : null; }
        internal virtual View FirstFocusable() { return this is Android.Widget.EditText && Focusable && Enabled && IsShown ? this : null; }
        internal virtual void RefreshLists() { }

        /// <summary>
        /// Focus is taken even when the view is not focusable, hidden or disabled, and true is
        /// always returned. Android returns false in those cases.
        /// </summary>
        public virtual bool RequestFocus()
        {
            View root = this;
            while (root.Parent != null) root = root.Parent;
            root.FindFocus()?.ClearFocus();
            focused = true;
            return true;
        }

        public virtual void ClearFocus() { focused = false; }
        /// <summary>
        /// Backgrounds and padding are ignored. Nothing is drawn in this stub.
        /// </summary>
        public virtual void SetBackgroundColor(Android.Graphics.Color color) { }
        public virtual void SetBackgroundResource(int resid) { }
        public virtual void SetPadding(int left, int top, int right, int bottom) { }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public virtual DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;
        public int ChildCount { get { return children.Count; } }
        public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }

        public virtual void AddView(View child) { AddView(child, -1); }
        public virtual void AddView(View child, int index)
        {
            // Android throws IllegalStateException when the child already has a parent. This stub
            // moves the child instead.
            if (child.Parent != null) child.Parent.RemoveView(child);
            if (index < 0 || index > children.Count) children.Add(child);
            else children.Insert(index, child);
            child.Parent = this;
        }
        public virtual void RemoveView(View child)
        {
            if (children.Remove(child)) child.Parent = null;
        }
        public virtual void RemoveAllViews()
        {
            foreach (var c in children) c.Parent = null;
            children.Clear();
        }

        public override View FindViewById(int id)
        {
            if (id == Id) return this;
            foreach (var c in children.ToList())
            {
                var v = c.FindViewById(id);
                if (v != null) return v;
            }
            return null;
        }

        internal override View FindFocus()
        {
            if (IsFocused) return this;
            foreach (var c in children)
            {
                var f = c.FindFocus();
                if (f != null) return f;
            }
            return null;
        }

        internal override void RefreshLists()
        {
            foreach (var c in children.ToList())
                if (c.Visibility == ViewStates.Visible) c.RefreshLists();
        }

        internal override View FirstFocusable()
        {
            if (DescendantFocusability == DescendantFocusability.BlockDescendants || Visibility != ViewStates.Visible) return null;
            foreach (var c in children)
            {
                var f = c.FirstFocusable();
                if (f != null) return f;
            }
            return null;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }
        public virtual View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Inflation.Inflate(context, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    public interface IMenu
    {
        IMenuItem GetItem(int index);
        int Size();
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetVisible(bool visible);
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        public readonly List<MenuItem> Items = new List<MenuItem>();
        public readonly Context Context;
        public Menu(Context context) { Context = context; }
        public IMenuItem GetItem(int index) { return Items[index]; }
        public int Size() { return Items.Count; }
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; TitleFormatted = new Android.Text.SpannableString(title ?? ""); }
        public int ItemId { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public Java.Lang.ICharSequence TitleFormatted { get; private set; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) { TitleFormatted = title; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public override string ToString() { return TitleFormatted?.ToString() ?? ""; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public virtual void Inflate(int menuRes, IMenu menu)
        {
            var xml = Res.Xml("menu", menuRes);
            if (xml == null) throw new InflateException("Menu resource #0x" + menuRes.ToString("x") + " not found");
            var m = (Menu)menu;
            // Items nested inside another item are skipped, so submenus are never built. Android's
            // MenuInflater inflates them as submenus.
            foreach (var item in xml.Descendants().Where(e => e.Name.LocalName == "item" && !e.Ancestors().Any(a => a.Name.LocalName == "item")))
            {
                var mi = new MenuItem(Res.IdRef(Res.Attr(item, "id")), Res.Resolve(Res.Attr(item, "title")));
                if (Res.Attr(item, "visible") == "false") mi.SetVisible(false);
                if (Res.Attr(item, "enabled") == "false") mi.SetEnabled(false);
                m.Items.Add(mi);
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    /// <summary>There is no soft keyboard here; the calls succeed and do nothing.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { return true; }
        public bool ShowSoftInput(View view, ShowFlags flags) { return true; }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
        public byte A { get; private set; }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color LightGray { get { return new Color(211, 211, 211); } }
        public static Color Transparent { get { return new Color(0, 0, 0, 0); } }
        public static Color Rgb(int red, int green, int blue) { return new Color(red, green, blue); }
        public override string ToString() { return "#" + A.ToString("x2") + R.ToString("x2") + G.ToString("x2") + B.ToString("x2"); }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    /// <summary>Nothing draws here: a typeface only keeps its name.</summary>
    public class Typeface : Java.Lang.Object
    {
        public string Name { get; private set; }
        /// <summary>
        /// The asset is never checked. Android throws when the font asset cannot be found.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) { return new Typeface { Name = path }; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; private set; }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }
}

namespace Android.Text
{
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
    }

    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        public SpannableString(Java.Lang.ICharSequence source) { text = source?.ToString() ?? ""; }
        public SpannableString(string source) { text = source ?? ""; }
        public int Length() { return text.Length; }
        /// <summary>
        /// Spans are ignored and ToString returns the plain text. Android stores the spans so the
        /// text can be styled.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        public override string ToString() { return text; }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod { }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        static readonly PasswordTransformationMethod instance = new PasswordTransformationMethod();
        public static PasswordTransformationMethod Instance { get { return instance; } }
    }

    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        static readonly HideReturnsTransformationMethod instance = new HideReturnsTransformationMethod();
        public static HideReturnsTransformationMethod Instance { get { return instance; } }
    }
}

namespace Android.Text.Style
{
    public class CharacterStyle : Java.Lang.Object { }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Android.Graphics.Color color) { ForegroundColor = color; }
        public Android.Graphics.Color ForegroundColor { get; private set; }
    }
}
