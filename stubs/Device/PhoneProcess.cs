// Stand-in for the phone: a start of the app as a new process. On a phone each start of the app is a new
// process; here each PhoneProcess loads the app, the Android stand-in and the device into a new load
// context, so that no static state of an earlier start carries over, and drives that context's Phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Fenvetor.Device
{
    public sealed class PhoneProcess : IDisposable
    {
        static readonly string[] ProcessAssemblies = { "Device", "Mono.Android", Phone.AppAssemblyName, "Selvabex.Fenvetor.PublicApi.Contracts" };

        readonly ProcessContext context = new ProcessContext();
        readonly object phone;

        PhoneProcess(string dataFolder)
        {
            phone = Call(context.LoadFromAssemblyName(new AssemblyName("Device")).GetType(typeof(Phone).FullName), nameof(Phone.Start), dataFolder, 30000);
        }

        /// <summary>The process's own copies of the app's assemblies; the framework and libraries are shared.</summary>
        sealed class ProcessContext : AssemblyLoadContext
        {
            readonly string folder = Path.GetDirectoryName(typeof(PhoneProcess).Assembly.Location);

            public ProcessContext() : base("app process", true) { }

            protected override Assembly Load(AssemblyName name)
            {
                return Array.IndexOf(ProcessAssemblies, name.Name) < 0 ? null : LoadFromAssemblyPath(Path.Combine(folder, name.Name + ".dll"));
            }
        }

        /// <summary>Starts the app as a new process on a data folder (see Phone.Start).</summary>
        public static PhoneProcess Start(string dataFolder) { return new PhoneProcess(dataFolder); }

        public IReadOnlyList<string> SentIntents { get { return (IReadOnlyList<string>)Call(nameof(Phone.SentIntents)); } }
        public IReadOnlyList<string> Crashes { get { return (IReadOnlyList<string>)Call(nameof(Phone.Crashes)); } }

        public void Tap(string idOrText) { Call(nameof(Phone.Tap), idOrText); }
        public void Type(string id, string text) { Call(nameof(Phone.Type), id, text); }
        public void TapRow(string listId, int row, string viewId = null) { Call(nameof(Phone.TapRow), listId, row, viewId); }
        public void Menu(string idOrTitle) { Call(nameof(Phone.Menu), idOrTitle); }
        public void Popup(string idOrTitle) { Call(nameof(Phone.Popup), idOrTitle); }
        public void Drawer(string rowIndexOrText) { Call(nameof(Phone.Drawer), rowIndexOrText); }
        public void DialogButton(string which) { Call(nameof(Phone.DialogButton), which); }
        public void Tab(string indexOrText) { Call(nameof(Phone.Tab), indexOrText); }
        public void SetDate(DateTime date) { Call(nameof(Phone.SetDate), date); }
        public void SetTime(int hourOfDay, int minute) { Call(nameof(Phone.SetTime), hourOfDay, minute); }
        public void SetNumber(string id, int value) { Call(nameof(Phone.SetNumber), id, value); }
        public void Back() { Call(nameof(Phone.Back)); }
        public bool WaitForText(string text, int timeoutMs = 10000) { return (bool)Call(nameof(Phone.WaitForText), text, timeoutMs); }
        public void AddContact(string name, string number, string email) { Call(nameof(Phone.AddContact), name, number, email); }
        public void AddCalendarEvent(string title, DateTime start, DateTime end, string description) { Call(nameof(Phone.AddCalendarEvent), title, start, end, description); }
        public string Screen() { return (string)Call(nameof(Phone.Screen)); }

        /// <summary>Quits the app and ends its process.</summary>
        public void Dispose()
        {
            Call(nameof(Phone.Quit));
            context.Unload();
        }

        object Call(string member, params object[] args) { return Call(phone.GetType(), member, args); }

        /// <summary>Calls a member of the process's own Phone; its DeviceException reaches the caller as a DeviceException.</summary>
        object Call(Type type, string member, params object[] args)
        {
            try
            {
                var property = type.GetProperty(member);
                return property != null ? property.GetValue(phone) : type.GetMethod(member).Invoke(phone, args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException.GetType().FullName == typeof(DeviceException).FullName)
            {
                throw new DeviceException(ex.InnerException.Message);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
