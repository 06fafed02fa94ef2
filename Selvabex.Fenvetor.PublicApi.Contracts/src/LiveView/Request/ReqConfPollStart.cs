using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    ///  var request = new Request.ReqConfPollStart();
    ///  request.RegistrationId = _registerationId
    ///  request.Question = _question;
    ///  request.Options = _options     // these are the poll options available to conference participants
    /// </summary>
    [Serializable]
    public class ReqConfPollStart : ReqLiveView
    {
        public string Question { get; set; }
        /// <summary>
        /// The answer choices offered to participants, in list order.
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            string str = "";
            // A null Options list leaves the text empty instead of throwing.
            if (this.Options != null)
            {
                foreach (var item in this.Options)
                {
                    // Each option is followed by ", ", so the options "Yes" and "No" give "Yes,
                    // No, ".
                    str = str + item + ", ";
                }
            }
            return base.ToString() + ", Question: " + Question + ", Options: " + str;
        }
    }
}
