using System;
using System.IO;
using System.Linq;
using Fenvetor.Device;
using FenvetorServer;
using Selvabex.Fenvetor.PublicApi.Contracts;
using Xunit;

namespace Fenvetor.Tests
{
    /// <summary>The server stand-in, started once at the address that APP_SERVER_URL names, on the sample data.</summary>
    public class ServerFixture : IDisposable
    {
        public Server Server { get; } = Server.Start(Path.Combine(AppContext.BaseDirectory, "sample-data.xml"));

        public void Dispose() { Server.Dispose(); }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>A test of the app: a fresh phone (own data folder) driving the app against the server stand-in.</summary>
    [Collection("app")]
    public abstract class AppTest : IDisposable
    {
        public const string Email = "user@example.com";
        public const string Password = "secret123";

        protected readonly ServerFixture Fixture;
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "fenvetor-" + Guid.NewGuid().ToString("N"));
        protected PhoneProcess Phone;

        protected AppTest(ServerFixture fixture) { Fixture = fixture; }

        /// <summary>Starts the app as a new process on the test's phone (an earlier start is quit first).</summary>
        protected PhoneProcess Start()
        {
            Quit();
            Phone = PhoneProcess.Start(DataFolder);
            return Phone;
        }

        /// <summary>Quits the app; a crash that it recorded fails the test.</summary>
        void Quit()
        {
            if (Phone == null) return;
            var crashes = Phone.Crashes;
            Phone.Dispose();
            Phone = null;
            Assert.True(crashes.Count == 0, "the app crashed:\n" + string.Join("\n", crashes));
        }

        /// <summary>Starts the phone, signs in on the login screen and skips the first-run contact sync.</summary>
        protected PhoneProcess SignIn(string email = Email, string password = Password)
        {
            Start();
            LogIn(email, password);
            if (Phone.Screen().Contains("SyncContact"))
                Phone.Tap("btnSkip");
            return Phone;
        }

        /// <summary>Types the e-mail and password into the login screen and taps Login.</summary>
        protected void LogIn(string email, string password)
        {
            Phone.Type("txt1", email);
            Phone.Type("txt2", password);
            Phone.Tap("Button1");
        }

        protected string Screen() { return Phone.Screen(); }

        /// <summary>The open dialog's message starts with the text; OK closes it.</summary>
        protected void Expect(string message)
        {
            Assert.Contains("message TextView \"" + message, Screen());
            Phone.DialogButton("positive");
        }

        /// <summary>The sample user on the server.</summary>
        protected UserRecord Sample { get { lock (Fixture.Server.Data) return Fixture.Server.Data.Users.First(u => u.LoginEmail == Email); } }

        /// <summary>Adds a copy of the sample user under a new e-mail, changed as the test needs, so that what
        /// the test changes on the server stays out of other tests.</summary>
        protected UserRecord OwnUser(Action<UserRecord> change = null)
        {
            lock (Fixture.Server.Data)
            {
                var own = (UserRecord)WebRequestHelper.XmlDeserialize(typeof(UserRecord), WebRequestHelper.XmlSerialize(Sample));
                own.LoginEmail = own.User.Email = Guid.NewGuid().ToString("N") + "@example.com";
                own.Dialouts.Clear();
                change?.Invoke(own);
                Fixture.Server.Data.Users.Add(own);
                return own;
            }
        }

        public void Dispose()
        {
            try { Quit(); }
            finally
            {
                try { Directory.Delete(DataFolder, true); } catch (IOException) { }
            }
        }
    }
}
