using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    ///  var request = new Request.ReqConfQnaRemoveHandRaise();
    /// request.RegistrationId = _registerationId
    /// request.CallIds = _callIds;
    /// </summary>
    [Serializable]
    public class ReqConfQnaRemoveHandRaise: ReqLiveView
    {
        /// <summary>
        /// Contains a list of Call Ids which are in the queue and the moderator wants to remove
        /// </summary>
        public List<string> CallIds { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            string str = "";
            // A null CallIds list prints as empty text.
            if (this.CallIds != null)
            {
                foreach (var item in this.CallIds)
                {
                    // Each id gets its own prefix, so "4" and "9" give " Calld: 4 Calld: 9".
                    str = str + " Calld: "+ item;
                }
            }
            return base.ToString() + ", CallIds: " + str;
        }
    }
}
