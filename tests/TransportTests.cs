using Selvabex.Fenvetor.PublicApi.Contracts;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;
using Xunit;

namespace Fenvetor.Tests
{
    public class TransportTests
    {
        [Fact]
        public void CompressThenDecompressGivesBackTheRequest()
        {
            var req = new ReqUserAuthenticate { LoginCode = "ann@example.com", PasswordMD5 = "0cc175b9c0f1b6a831c399e269772661", Client = ClientType.AndroidMobile };

            var back = (ReqUserAuthenticate)WebRequestHelper.Decompress(typeof(ReqUserAuthenticate), WebRequestHelper.Compress(req));

            Assert.Equal(req.LoginCode, back.LoginCode);
            Assert.Equal(req.PasswordMD5, back.PasswordMD5);
            Assert.Equal(ClientType.AndroidMobile, back.Client);
        }
    }
}
