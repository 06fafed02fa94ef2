using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Function is public i.e. authorization free and does not need an LoginCode or LoginName
    /// Function could be used by any user/client to get a list of all active conference on the requested account in
    /// the format of qualified conference name in the form of [conference schedule id]
    ///
    /// Use with valid credentials
    ///  var Request = new ReqConfActiveGetByAccount();
    ///  Request.UserId = _userId;
    ///  Request.PasswordMd5 = valid_md5;
    ///  base.LoginCode =  _loginCode;
    ///  base.ClientApiKey = _clientApiKey;
    ///  base.AccountId = 10041
    /// </summary>
    [Serializable]
    public class ReqConfActiveGetByAccount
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
        /// Account Id
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; LoginCode = Z; AccountId = P; and so on
        /// </summary>
        public override string ToString()
        {
            // No separator sits between the two values, so "12" and "5" print as "LoginCode:
            // 12AccountId: 5". PasswordMD5 is left out.
            return "LoginCode: " + this.LoginCode + "AccountId: " + this.AccountId;
        }
    }
}
