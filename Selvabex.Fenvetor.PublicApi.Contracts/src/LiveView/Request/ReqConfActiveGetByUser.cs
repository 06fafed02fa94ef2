using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Function is public i.e. authorization free and does not need an LoginCode or LoginName
    /// Function could be used by any user/client to get a list of all active conference on the requested account/uid in
    /// the format of qualified conference name in the form of [conference schedule id]
    ///
    /// Use with valid credentials
    /// var Request = new ReqConfActiveGetByUser();
    ///  Request.UserId = _userId;
    ///  Request.PasswordMd5 = valid_md5;
    ///  base.LoginCode =  _loginCode;
    ///  base.ClientApiKey = _clientApiKey;
    ///  base.AccountId = 10041
    /// </summary>
    [Serializable]
    public class ReqConfActiveGetByUser
    {
        /// <summary>
        /// Login code of the moderator who is registering to this conference. It is mandatory
        /// </summary>
        public string LoginCode { get; set; }

        /// <summary>
        /// Password in MD5 format associated with this login code
        /// </summary>
        public string PasswordMD5 { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        public string UserId { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; LoginCode = Z; UserId = P; and so on
        /// </summary>
        public override string ToString()
        {
            // Same layout as the by-account request, with no separator: "LoginCode: 12UserId: 7".
            // PasswordMD5 is not written.
            return "LoginCode: " + this.LoginCode + "UserId: " + this.UserId;
        }
    }
}
