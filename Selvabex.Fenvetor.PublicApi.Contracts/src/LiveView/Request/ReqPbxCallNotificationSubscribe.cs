/*
 * Live-view request that adds lists of account and user ids to the inherited RegistrationId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    [Serializable]
    public class ReqPbxCallNotificationSubscribe : ReqLiveView
    {
        public List<string> AccountIds { get; set; }
        public List<string> UserIds { get; set; }

        public override string ToString()
        {
            // A null list prints as "null", unlike an empty list which prints nothing; {"7","9"}
            // prints "7,9".
            return base.ToString() + ", AccountIds: " + (this.AccountIds == null ? "null" : String.Join(",", this.AccountIds))
                + ", UserIds: " + (this.UserIds == null ? "null" : String.Join(",", this.UserIds));
        }
    }
}
