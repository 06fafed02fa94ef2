using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///Function is public i.e.  authorization free and does not need an LoginCode or LoginName
    ///Function could be used by any user/client to get a list of all active conference worlwide in
    ///the format of qualified conference name in the form [scheduleid]
    ///
    ///Use with valid credentials
    /// 				var Request = new ReqConfActiveGetAll();
    ///Request.UserId = _userId
    ///Request.PasswordMd5 = valid_md5
    /// base.LoginCode =  _loginCode;
    /// base.ClientApiKey = _clientApiKey;
    /// </summary>
    [Serializable]
    public class ReqConfActiveGetAll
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
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; UserId = Y; LoginCode = Z; and so on
        /// </summary>		
        public override string ToString()
        {
            // Only LoginCode goes into the text. PasswordMD5 is never written out here.
            return "LoginCode: " + this.LoginCode;
        }
    }
}
