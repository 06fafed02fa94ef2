using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var request = new Request.ReqPbxHuntGroupSubscribe();
    /// request.RegistrationId;
    /// request.HuntGroupId;
    /// </summary>
    [Serializable]
    public class ReqPbxHuntGroupSubscribe : ReqLiveView
    {
        public string HuntGroupId { get; set; }

        public override string ToString()
        {
            // Builds on the RegistrationId text and adds the hunt group id.
            return base.ToString() + ", HuntGroupId: " + HuntGroupId;
        }
    }
}
