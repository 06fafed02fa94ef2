/*
 * Connection settings for an FTP server, with a ToString that keeps the password out of log text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public class FtpServer
    {
        public string IPAddress { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public bool SSL { get; set; }

        public override string ToString()
        {
            // A null or empty password prints as it is; any other value shows six asterisks.
            return "IPAddress: " + IPAddress +  ", User: " + User + ", Password: " + (string.IsNullOrEmpty(Password) ? Password : "******") + ", SSL: " + SSL;
        }
    }
}
