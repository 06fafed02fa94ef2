/*
 * Request to set a user's PbxExtensionStatus, identified by email together with a password MD5
 * string.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    [Serializable]
    public class ReqPbxUserStatusUpdate
    {
        public string Email { get; set; }
        public string PasswordMD5 { get; set; }
        public PbxExtensionStatus Status { get; set; }

        /// <summary>
        /// ToString leaves out PasswordMD5 and prints Status by its enum name, for example "Email:
        /// x, Status: Away".
        /// </summary>
        public override string ToString()
        {
            return "Email: " + Email + ", Status: " + Status.ToString();
        }
    }
}
