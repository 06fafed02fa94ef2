using Xunit;

namespace Fenvetor.Tests
{
    public class AccountTests : AppTest
    {
        public AccountTests(ServerFixture fixture) : base(fixture) { }

        [Fact]
        public void SignInOpensTheConferenceListWithItsDrawer()
        {
            SignIn();

            string screen = Screen();
            Assert.Contains("activity: MainDashboard", screen);
            Assert.Contains("Project review", screen);
            Assert.Contains("Participant PIN: 444555#", screen);
            Phone.Drawer("Conferencing");
            Assert.Contains("MenuListHeading TextView \"PBX\"", Screen());
        }
    }
}
