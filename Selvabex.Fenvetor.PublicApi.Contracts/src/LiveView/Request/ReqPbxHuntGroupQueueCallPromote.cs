/*
 * Live-view request that names one call in one hunt group, next to the inherited RegistrationId.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var request = new Request.ReqPbxHuntGroupQueueCallPromote();
    /// request.RegistrationId;
    /// request.HuntGroupId;
    /// request.CallId;    
    /// </summary>
    [Serializable]
    public class ReqPbxHuntGroupQueueCallPromote : ReqLiveView
    {
        public string HuntGroupId { get; set; }
        public string CallId { get; set; }

        public override string ToString()
        {
            // Output starts with the base text, e.g. "RegistrationId: r1, HuntGroupId: h2, CallId:
            // c3"; null ids print empty.
            return base.ToString() + ", HuntGroupId: " + HuntGroupId + ", CallId: " + CallId;
        }
    }
}
