// Stand-in for the phone: the driving library (used by Program.cs and by the tests). It starts the app's
// launcher activity on the Android stand-in (stubs/Mono.Android), acts as a user does (tap, type, pick,
// back) and renders the screen as text. Every action waits until the UI thread is idle and background
// work started through the platform (AsyncTask) has finished, within IdleTimeoutMs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Fenvetor.Device
{
    /// <summary>A device command that cannot be carried out (no such view, no dialog open, ...).</summary>
    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message) { }
    }

    public sealed class Phone : IDisposable
    {
        public const string AppAssemblyName = "Selvabex.Fenvetor.Mobile.Apps.Android";
        int toastMark, intentMark, crashMark;

        /// <summary>Time limit for the UI thread and background tasks to settle after each action.</summary>
        public int IdleTimeoutMs { get; set; } = 30000;
        /// <summary>False when the last action's wait for idle ran out of time.</summary>
        public bool LastActionSettled { get; private set; } = true;

        Phone() { }

        /// <summary>Starts the phone on a data folder (created if missing) and opens the app's launcher activity.</summary>
        public static Phone Start(string dataFolder, int idleTimeoutMs = 30000)
        {
            var phone = new Phone { IdleTimeoutMs = idleTimeoutMs };
            DeviceHost.Start(Assembly.Load(new AssemblyName(AppAssemblyName)), dataFolder);
            phone.LastActionSettled = DeviceHost.WaitIdle(idleTimeoutMs);
            return phone;
        }

        public Activity TopActivity { get { return DeviceHost.TopActivity; } }
        public IReadOnlyList<string> Toasts { get { lock (DeviceHost.Toasts) return DeviceHost.Toasts.ToList(); } }
        public IReadOnlyList<string> SentIntents { get { lock (DeviceHost.Toasts) return DeviceHost.SentIntents.Select(i => i.ToString()).ToList(); } }
        public IReadOnlyList<string> Crashes { get { lock (DeviceHost.Toasts) return DeviceHost.Crashes.ToList(); } }

        public bool WaitIdle() { return DeviceHost.WaitIdle(IdleTimeoutMs); }

        // ---------------- actions ----------------

        /// <summary>Taps the shown view with this id name (or, failing that, showing exactly this text).</summary>
        public void Tap(string idOrText)
        {
            Act(() =>
            {
                var v = FindView(idOrText);
                // A tap on a disabled view throws a DeviceException here, whereas on a real phone
                // the touch on such a view simply does nothing.
                if (!v.Enabled) throw new DeviceException("view '" + idOrText + "' is disabled");
                // On a device a tap on a list lands on whichever row is under the finger; here a
                // list cannot be tapped as a whole and a row must be picked by index through
                // TapRow.
                if (v is ListView) throw new DeviceException("'" + idOrText + "' is a list: use row");
                v.RequestFocus();
                return () => v.PerformClick();
            });
        }

        /// <summary>Replaces the text of the shown text view with this id name (as typing does; TextChanged is raised).</summary>
        public void Type(string id, string text)
        {
            Act(() =>
            {
                if (!(FindView(id) is TextView tv)) throw new DeviceException("view '" + id + "' takes no text");
                if (!tv.Enabled) throw new DeviceException("view '" + id + "' is disabled");
                return () =>
                {
                    tv.RequestFocus();
                    // The text is replaced in one assignment, not entered one character at a time
                    // as a device keyboard does, and a null text becomes empty.
                    tv.Text = text ?? "";
                };
            });
        }

        /// <summary>Taps row <paramref name="row"/> (from 0) of the list with this id name, or the view <paramref name="viewId"/> inside that row.</summary>
        public void TapRow(string listId, int row, string viewId = null)
        {
            Act(() =>
            {
                if (!(FindView(listId) is ListView list)) throw new DeviceException("'" + listId + "' is not a list");
                return RowAction(list, row, viewId);
            });
        }

        /// <summary>Picks an item of the top activity's options menu by id name or title; "home" is the action bar's home/up item.</summary>
        public void Menu(string idOrTitle)
        {
            Act(() =>
            {
                var a = Top();
                if (string.Equals(idOrTitle, "home", StringComparison.OrdinalIgnoreCase)) return () => a.PerformOptionsItemSelected(DeviceHost.HomeItem);
                var item = PickItem(a.OptionsMenuItems, idOrTitle) ?? throw new DeviceException("no options-menu item '" + idOrTitle + "'");
                if (!item.IsEnabled) throw new DeviceException("menu item '" + idOrTitle + "' is disabled");
                return () => a.PerformOptionsItemSelected(item);
            });
        }

        /// <summary>Picks an item of the open popup menu by id name or title.</summary>
        public void Popup(string idOrTitle)
        {
            Act(() =>
            {
                var p = DeviceHost.OpenPopup ?? throw new DeviceException("no popup menu is open");
                var item = PickItem(p.Items, idOrTitle) ?? throw new DeviceException("no popup item '" + idOrTitle + "'");
                return () => p.PerformItemClick(item);
            });
        }

        /// <summary>Opens the drawer (a swipe) and taps its row by index or by a text the row shows.</summary>
        public void Drawer(string rowIndexOrText)
        {
            Act(() =>
            {
                var top = Top();
                var layout = Views(top.ContentRoot).OfType<DrawerLayout>().FirstOrDefault() ?? throw new DeviceException("no drawer on this screen");
                var drawer = layout.Drawers.FirstOrDefault() ?? throw new DeviceException("no drawer on this screen");
                // The drawer is opened by a direct call instead of a swipe gesture.
                layout.OpenDrawer(drawer);
                DeviceHost.RunFrame();
                var list = drawer as ListView ?? Views(drawer).OfType<ListView>().FirstOrDefault() ?? throw new DeviceException("the drawer holds no list");
                return RowAction(list, RowIndex(list, rowIndexOrText), null);
            });
        }

        /// <summary>Presses a button of the topmost dialog: positive, negative, neutral, or the button's text.</summary>
        public void DialogButton(string which)
        {
            Act(() =>
            {
                var d = TopDialog() ?? throw new DeviceException("no dialog is open");
                View b;
                switch ((which ?? "").ToLowerInvariant())
                {
                    case "positive": case "ok": b = d.ContentRoot.FindViewById(0x01020019); break;
                    case "negative": b = d.ContentRoot.FindViewById(0x0102001a); break;
                    case "neutral": b = d.ContentRoot.FindViewById(0x0102001b); break;
                    default: b = null; break;
                }
                b = b ?? Views(d.ContentRoot).OfType<Button>().FirstOrDefault(x => x.IsShown && string.Equals(x.Text, which, StringComparison.OrdinalIgnoreCase))
                    ?? throw new DeviceException("no dialog button '" + which + "'");
                return () => b.PerformClick();
            });
        }

        /// <summary>Picks an item (by index or text) of the topmost dialog's list.</summary>
        public void DialogItem(string indexOrText)
        {
            Act(() =>
            {
                var d = TopDialog() ?? throw new DeviceException("no dialog is open");
                var list = Views(d.ContentRoot).OfType<ListView>().FirstOrDefault(l => l.IsShown) ?? throw new DeviceException("the dialog has no item list");
                return RowAction(list, RowIndex(list, indexOrText), null);
            });
        }

        /// <summary>Selects an action-bar tab by index or text.</summary>
        public void Tab(string indexOrText)
        {
            Act(() =>
            {
                var bar = Top().ActionBarIfAny ?? throw new DeviceException("no action bar");
                if (bar.NavigationMode != ActionBarNavigationMode.Tabs || bar.TabCount == 0) throw new DeviceException("no tabs shown");
                var tabs = Enumerable.Range(0, bar.TabCount).Select(bar.GetTabAt).ToList();
                var tab = int.TryParse(indexOrText, out var i) && i >= 0 && i < tabs.Count ? tabs[i]
                    : tabs.FirstOrDefault(t => string.Equals(t.Text, indexOrText, StringComparison.OrdinalIgnoreCase)) ?? throw new DeviceException("no tab '" + indexOrText + "'");
                return () => bar.SelectTab(tab);
            });
        }

        /// <summary>Sets the open date picker dialog and presses its OK button.</summary>
        public void SetDate(DateTime date)
        {
            Act(() =>
            {
                if (!(TopDialog() is DatePickerDialog d)) throw new DeviceException("no date picker is open");
                return () =>
                {
                    d.UpdateDate(date.Year, date.Month - 1, date.Day);
                    // The picker is set and its button pressed within one action, with no
                    // scrolling of the picker as a user on a device would do.
                    d.GetButton(-1).PerformClick();
                };
            });
        }

        /// <summary>Sets the open time picker dialog and presses its OK button.</summary>
        public void SetTime(int hourOfDay, int minute)
        {
            Act(() =>
            {
                if (!(TopDialog() is TimePickerDialog d)) throw new DeviceException("no time picker is open");
                return () =>
                {
                    d.UpdateTime(hourOfDay, minute);
                    d.GetButton(-1).PerformClick();
                };
            });
        }

        /// <summary>Turns the number picker with this id name to a value.</summary>
        public void SetNumber(string id, int value)
        {
            Act(() =>
            {
                if (!(FindView(id) is NumberPicker np)) throw new DeviceException("'" + id + "' is not a number picker");
                return () => np.Value = value;
            });
        }

        /// <summary>Presses back: closes the popup menu, else the topmost dialog, else goes to the activity.</summary>
        public void Back()
        {
            Act(() =>
            {
                var popup = DeviceHost.OpenPopup;
                if (popup != null) return () => popup.Dismiss();
                var d = TopDialog();
                if (d != null) return () => d.OnBackPressed();
                var a = Top();
                return () => a.OnBackPressed();
            });
        }

        /// <summary>Waits until the screen shows this text (case-insensitive); false when the time runs out.</summary>
        public bool WaitForText(string text, int timeoutMs = 10000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                DeviceHost.WaitIdle(Math.Max(1, Math.Min(500, (int)(deadline - DateTime.UtcNow).TotalMilliseconds)));
                if (Screen().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) return true;
                if (DateTime.UtcNow >= deadline) return false;
                Thread.Sleep(100);
            }
        }

        public void AddContact(string name, string number, string email) { DeviceHost.AddContact(name, number, email); }
        public void AddCalendarEvent(string title, DateTime start, DateTime end, string description) { DeviceHost.AddCalendarEvent(title, start, end, description); }

        public void Quit() { DeviceHost.Stop(); }
        public void Dispose() { Quit(); }

        // ---------------- commands ----------------

        /// <summary>Runs one command line (see Program.cs) and returns what to print: the screen, or an error line before it.</summary>
        public string Execute(string line)
        {
            var (cmd, rest) = Split(line.Trim());
            try
            {
                switch (cmd.ToLowerInvariant())
                {
                    case "": case "screen": break;
                    case "tap": Tap(rest); break;
                    case "type": { var (id, text) = Split(rest); Type(id, text); break; }
                    case "row":
                        {
                            var p = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                            if (p.Length < 2 || !int.TryParse(p[1], out var n)) throw new DeviceException("usage: row <list-id> <n> [<view-id>]");
                            TapRow(p[0], n, p.Length > 2 ? p[2] : null);
                            break;
                        }
                    case "menu": Menu(rest); break;
                    case "popup": Popup(rest); break;
                    case "drawer": Drawer(rest); break;
                    case "button": DialogButton(rest); break;
                    case "item": DialogItem(rest); break;
                    case "tab": Tab(rest); break;
                    case "date": SetDate(DateTime.ParseExact(rest, "yyyy-MM-dd", CultureInfo.InvariantCulture)); break;
                    case "time": { var t = TimeSpan.ParseExact(rest, @"h\:mm", CultureInfo.InvariantCulture); SetTime(t.Hours, t.Minutes); break; }
                    case "number": { var (id, v) = Split(rest); SetNumber(id, int.Parse(v, CultureInfo.InvariantCulture)); break; }
                    case "back": Back(); break;
                    case "wait":
                        {
                            var secs = 10.0;
                            var m = System.Text.RegularExpressions.Regex.Match(rest, @"^(.*?)\s+(\d+(\.\d+)?)$");
                            var text = rest;
                            if (m.Success) { text = m.Groups[1].Value; secs = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture); }
                            if (!WaitForText(text, (int)(secs * 1000))) return "error: '" + text + "' did not show within " + secs + "s\n" + Screen();
                            return Screen();
                        }
                    case "contact":
                        {
                            var p = rest.Split('|');
                            AddContact(p[0].Trim(), p.Length > 1 ? p[1].Trim() : "", p.Length > 2 ? p[2].Trim() : "");
                            return "contact added\n" + Screen();
                        }
                    case "event":
                        {
                            var p = rest.Split('|');
                            // The title may hold '|' itself (the app's invite titles do): it ends before the first date.
                            int d = Array.FindIndex(p, x => System.Text.RegularExpressions.Regex.IsMatch(x.Trim(), @"^\d{4}-\d\d-\d\d \d\d:\d\d$"));
                            if (d < 1 || p.Length < d + 2) throw new DeviceException("usage: event <title>|<yyyy-MM-dd HH:mm>|<yyyy-MM-dd HH:mm>|<description>");
                            Func<string, DateTime> t = s => DateTime.ParseExact(s.Trim(), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
                            AddCalendarEvent(string.Join("|", p, 0, d).Trim(), t(p[d]), t(p[d + 1]), p.Length > d + 2 ? string.Join("|", p, d + 2, p.Length - d - 2).Trim() : "");
                            return "event added\n" + Screen();
                        }
                    default: throw new DeviceException("unknown command '" + cmd + "'");
                }
            }
            catch (DeviceException ex) { return "error: " + ex.Message + "\n" + Screen(); }
            catch (FormatException ex) { return "error: " + ex.Message + "\n" + Screen(); }
            return (LastActionSettled ? "" : "(still busy after " + IdleTimeoutMs / 1000 + "s)\n") + Screen();
        }

        static (string, string) Split(string s)
        {
            var i = s.IndexOf(' ');
            return i < 0 ? (s, "") : (s.Substring(0, i), s.Substring(i + 1).Trim());
        }

        // ---------------- screen ----------------

        /// <summary>The screen as text: activity, action bar, views, list rows, dialogs, popup, menu, and the toasts,
        /// intents to other apps and crashes raised by the last action.</summary>
        public string Screen()
        {
            if (DeviceHost.TopActivity == null) return Tail(new StringBuilder("(no activity: the app is closed)\n"));
            return DeviceHost.Call(() =>
            {
                DeviceHost.RunFrame();
                var sb = new StringBuilder();
                var a = DeviceHost.TopActivity;
                if (a == null) return Tail(sb.Append("(no activity: the app is closed)\n"));
                sb.Append("activity: ").Append(a.GetType().Name).Append(" \"").Append(a.Title).Append("\"\n");
                var bar = a.ActionBarIfAny;
                if (bar != null)
                {
                    if (bar.ShowsCustomView && bar.CustomView != null)
                    {
                        sb.Append("action bar:\n");
                        RenderTree(sb, bar.CustomView, "  ");
                    }
                    else if (bar.ShowsTitle) sb.Append("action bar: \"").Append(bar.Title).Append("\"\n");
                    if (bar.NavigationMode == ActionBarNavigationMode.Tabs && bar.TabCount > 0)
                        sb.Append("tabs: ").Append(string.Join("  ", Enumerable.Range(0, bar.TabCount).Select(i => (bar.GetTabAt(i) == bar.SelectedTab ? "*" : "") + "[" + i + "] \"" + bar.GetTabAt(i).Text + "\""))).Append('\n');
                }
                sb.Append("views:\n");
                foreach (var d in Views(a.ContentRoot).OfType<DrawerLayout>())
                    foreach (var dr in d.Drawers) sb.Append("  (drawer ").Append(Name(dr) ?? "").Append(d.IsDrawerOpen(dr) ? " open)\n" : " closed)\n");
                RenderTree(sb, a.ContentRoot, "  ");
                var items = a.OptionsMenuItems;
                if (items.Count > 0) sb.Append("menu: ").Append(string.Join("  ", items.Select(ItemText))).Append('\n');
                foreach (var d in DeviceHost.Dialogs.Where(d => d.IsShowing && (d.Owner == null || d.Owner == a)))
                {
                    sb.Append("dialog").Append(d is DatePickerDialog ? " (date picker)" : d is TimePickerDialog ? " (time picker)" : d is ProgressDialog ? " (progress)" : "");
                    sb.Append(d.HasTitle ? ": \"" + d.Title + "\"" : "").Append('\n');
                    RenderTree(sb, d.ContentRoot, "  ");
                }
                var popup = DeviceHost.OpenPopup;
                if (popup != null) sb.Append("popup: ").Append(string.Join("  ", popup.Items.Select(ItemText))).Append('\n');
                return Tail(sb);
            });
        }

        string Tail(StringBuilder sb)
        {
            lock (DeviceHost.Toasts)
            {
                foreach (var t in DeviceHost.Toasts.Skip(toastMark)) sb.Append("toast: \"").Append(t.Replace("\n", "\\n")).Append("\"\n");
                foreach (var i in DeviceHost.SentIntents.Skip(intentMark)) sb.Append("intent: ").Append(i.ToString().Replace("\r", "").Replace("\n", "\\n")).Append('\n');
                foreach (var c in DeviceHost.Crashes.Skip(crashMark)) sb.Append("crash: ").Append(c.Split('\n')[0].Trim()).Append('\n');
            }
            return sb.ToString();
        }

        static string ItemText(IMenuItem i)
        {
            var n = DeviceHost.IdName(i.ItemId);
            return (n != null ? n + " " : "") + "\"" + i.TitleFormatted + "\"" + (i.IsEnabled ? "" : " (disabled)");
        }

        static string Name(View v) { return v.Id == View.NoId ? null : DeviceHost.IdName(v.Id); }

        static void RenderTree(StringBuilder sb, View v, string indent)
        {
            if (v.Visibility != ViewStates.Visible) return;
            if (v.Parent is DrawerLayout d && v.LayoutGravity != null && !d.IsDrawerOpen(v)) return;
            if (v is ListView list)
            {
                sb.Append(indent).Append(Name(list) ?? "(list)").Append(" ListView (").Append(list.ChildCount).Append(" rows)").Append(list.Enabled ? "" : " (disabled)").Append('\n');
                for (int i = 0; i < list.ChildCount; i++)
                {
                    var parts = new List<string>();
                    Describe(list.GetChildAt(i), parts);
                    sb.Append(indent).Append("  [").Append(i).Append("] ").Append(string.Join(" | ", parts));
                    var images = Views(list.GetChildAt(i)).OfType<ImageView>().Where(x => x.IsShown && x.ImageName != null).Select(x => (Name(x) ?? "image") + " @" + x.ImageName).ToList();
                    sb.Append(images.Count > 0 ? "  (images: " + string.Join(", ", images) + ")" : "").Append('\n');
                }
                return;
            }
            var line = Describe(v);
            if (line != null) sb.Append(indent).Append(line).Append('\n');
            if (v is ViewGroup g && !(v is NumberPicker))
                for (int i = 0; i < g.ChildCount; i++) RenderTree(sb, g.GetChildAt(i), indent);
        }

        static void Describe(View v, List<string> parts)
        {
            if (v.Visibility != ViewStates.Visible) return;
            if (v is ListView l)
            {
                parts.Add((Name(l) ?? "list") + " (" + l.ChildCount + " rows)");
                return;
            }
            var d = Describe(v);
            if (d != null) parts.Add(d);
            if (v is ViewGroup g && !(v is NumberPicker))
                for (int i = 0; i < g.ChildCount; i++) Describe(g.GetChildAt(i), parts);
        }

        /// <summary>One view as "id Type "text" [x] (disabled)", or null for views with nothing to show.</summary>
        static string Describe(View v)
        {
            var name = Name(v);
            var sb = new StringBuilder();
            if (name != null) sb.Append(name).Append(' ');
            if (v is TextView tv)
            {
                if (name == null && string.IsNullOrEmpty(tv.Text) && !(v is CompoundButton) && !(v is EditText)) return null;
                sb.Append(v.GetType().Name);
                if (v is CompoundButton cb) sb.Append(cb.Checked ? " [x]" : " [ ]");
                var text = tv.IsPassword ? new string('*', tv.Text.Length) : tv.Text;
                if (!string.IsNullOrEmpty(text) || v is EditText) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                if (string.IsNullOrEmpty(tv.Text) && !string.IsNullOrEmpty(tv.Hint)) sb.Append(" hint=\"").Append(tv.Hint).Append('"');
            }
            else if (v is NumberPicker np)
            {
                sb.Append("NumberPicker value=").Append(np.Value);
                var shown = np.GetDisplayedValues();
                if (shown != null && np.Value - np.MinValue >= 0 && np.Value - np.MinValue < shown.Length) sb.Append(" \"").Append(shown[np.Value - np.MinValue]).Append('"');
                sb.Append(" (").Append(np.MinValue).Append("..").Append(np.MaxValue).Append(')');
            }
            else if (name != null && !(v is ViewGroup)) sb.Append(v.GetType().Name);
            else return null;
            if (!v.Enabled) sb.Append(" (disabled)");
            return sb.ToString();
        }

        // ---------------- helpers (UI thread) ----------------

        /// <summary>Runs the lookup on the UI thread, then posts the action to the UI queue (a tap) and waits for idle.</summary>
        void Act(Func<Action> lookup)
        {
            if (DeviceHost.TopActivity == null) throw new DeviceException("the app is closed");
            lock (DeviceHost.Toasts)
            {
                toastMark = DeviceHost.Toasts.Count;
                intentMark = DeviceHost.SentIntents.Count;
                crashMark = DeviceHost.Crashes.Count;
            }
            Action action;
            try
            {
                action = DeviceHost.Call(() =>
                {
                    DeviceHost.RunFrame();
                    return lookup();
                });
            }
            catch (InvalidOperationException ex) when (ex.InnerException is DeviceException de) { throw de; }
            DeviceHost.Post(action);
            // Unlike on a device, where the user can act again at once, the action returns only
            // when the wait for idle ends or IdleTimeoutMs runs out. LastActionSettled records
            // which of the two happened.
            LastActionSettled = DeviceHost.WaitIdle(IdleTimeoutMs);
        }

        static Activity Top() { return DeviceHost.TopActivity ?? throw new DeviceException("the app is closed"); }

        static Dialog TopDialog()
        {
            var a = DeviceHost.TopActivity;
            return DeviceHost.Dialogs.LastOrDefault(d => d.IsShowing && (d.Owner == null || d.Owner == a));
        }

        static IEnumerable<View> Views(View root)
        {
            yield return root;
            if (root is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (var v in Views(g.GetChildAt(i))) yield return v;
        }

        /// <summary>The shown view with this id name (topmost dialog first, then the activity, then the action bar), else one showing this text.</summary>
        static View FindView(string idOrText)
        {
            var a = Top();
            var roots = new List<View>();
            var d = TopDialog();
            if (d != null) roots.Add(d.ContentRoot);
            else
            {
                roots.Add(a.ContentRoot);
                var bar = a.ActionBarIfAny;
                if (bar != null && bar.ShowsCustomView && bar.CustomView != null) roots.Add(bar.CustomView);
            }
            var all = roots.SelectMany(Views).Where(v => v.IsShown).ToList();
            return all.FirstOrDefault(v => Name(v) == idOrText)
                ?? all.FirstOrDefault(v => string.Equals(Name(v), idOrText, StringComparison.OrdinalIgnoreCase))
                ?? all.OfType<TextView>().FirstOrDefault(v => string.Equals(v.Text, idOrText, StringComparison.OrdinalIgnoreCase))
                ?? throw new DeviceException("no view '" + idOrText + "' on the screen" + (d != null ? " (a dialog is open)" : ""));
        }

        static Action RowAction(ListView list, int row, string viewId)
        {
            if (row < 0 || row >= list.ChildCount) throw new DeviceException("list '" + (Name(list) ?? "list") + "' has no row " + row + " (" + list.ChildCount + " rows)");
            if (viewId == null)
            {
                // A disabled row throws a DeviceException here, whereas on a device a tap on it
                // does nothing.
                if (!list.Adapter.IsEnabled(row)) throw new DeviceException("row " + row + " is disabled");
                return () => list.TapRow(row);
            }
            var v = Views(list.GetChildAt(row)).FirstOrDefault(x => x.IsShown && (Name(x) == viewId || string.Equals(Name(x), viewId, StringComparison.OrdinalIgnoreCase)))
                ?? throw new DeviceException("row " + row + " has no view '" + viewId + "'");
            if (!v.Enabled) throw new DeviceException("view '" + viewId + "' in row " + row + " is disabled");
            return () => v.PerformClick();
        }

        static int RowIndex(ListView list, string indexOrText)
        {
            if (int.TryParse(indexOrText, out var i)) return i;
            for (int r = 0; r < list.ChildCount; r++)
                if (Views(list.GetChildAt(r)).OfType<TextView>().Any(t => string.Equals(t.Text, indexOrText, StringComparison.OrdinalIgnoreCase))) return r;
            for (int r = 0; r < list.ChildCount; r++)
                if (Views(list.GetChildAt(r)).OfType<TextView>().Any(t => t.Text.IndexOf(indexOrText, StringComparison.OrdinalIgnoreCase) >= 0)) return r;
            throw new DeviceException("no row showing '" + indexOrText + "'");
        }

        static IMenuItem PickItem(IEnumerable<IMenuItem> items, string idOrTitle)
        {
            var list = items.ToList();
            return list.FirstOrDefault(i => DeviceHost.IdName(i.ItemId) == idOrTitle)
                ?? list.FirstOrDefault(i => string.Equals(i.TitleFormatted?.ToString(), idOrTitle, StringComparison.OrdinalIgnoreCase))
                ?? list.FirstOrDefault(i => string.Equals(DeviceHost.IdName(i.ItemId), idOrTitle, StringComparison.OrdinalIgnoreCase));
        }
    }
}
