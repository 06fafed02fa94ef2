/*
 * Request to set a user's PbxAutoWaitOnNote flag, identified by email together with a password MD5
 * string.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    [Serializable]
    public class ReqPbxUserAutoWaitOnNoteUpdate
    {
        public string Email { get; set; }
        public string PasswordMD5 { get; set; }
        public bool PbxAutoWaitOnNote { get; set; }

        /// <summary>
        /// ToString lists Email and the flag but not PasswordMD5; a null Email prints as empty, as
        /// in "Email: , PbxAutoWaitOnNote: True".
        /// </summary>
        public override string ToString()
        {
            return "Email: " + Email + ", PbxAutoWaitOnNote: " + PbxAutoWaitOnNote.ToString();
        }
    }
}
