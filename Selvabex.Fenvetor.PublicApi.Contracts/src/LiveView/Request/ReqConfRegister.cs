using System;
using System.Linq;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Function is public i.e. authorization free and does not need an LoginCode or LoginName of Registration
    /// Function returns a unique identifier if the registration is successful unless the LoginCode is incorrect or the conference
    /// is over. Registration means to get information about a conference under way such as who are participants, who is talking, and so on
    /// Def: Authorization free : means there is no extra authorization required apart from a valid UserId and the corresponding AccountId
    /// (in user's context) and PasswordMd5 and corresponding EmailAddress (where either of PasswordMd5 or EmailAddress is required, more appropriatery both are required)
    ///
    /// sample code
    ///  var Request = new ReqConfRegister();
    ///  Request.UserId = _userId;
    ///  Request.PasswordMd5 = valid_md5;
    ///  base.LoginCode =  _loginCode;
    ///  base.ClientApiKey = _clientApiKey;
    /// 
    /// </summary>
    [Serializable]
    public class ReqConfRegister
    {
        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the password MD5.
        /// </summary>
        /// <value>
        /// The password MD5.
        /// </value>
        public string PasswordMD5 { get; set; }

        /// <summary>
        /// Gets or sets the conference id.
        /// </summary>
        /// <value>
        /// The conference id.
        /// </value>
        public string ConferenceId { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; EmailAddress = Z; PasswordMD5 = P; ConferenceId = Q and so on
        /// </summary>
        public override string ToString()
        {
            // Only Email and ConferenceId are written out. PasswordMD5 is kept out of the text.
            return "Email: " + this.Email + ", ConferenceId: " + this.ConferenceId;
        }
    }
}
