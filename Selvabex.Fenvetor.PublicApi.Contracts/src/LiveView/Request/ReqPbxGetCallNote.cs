using System;


namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var request = new Request.ReqPbxGetCallNote();
    /// request.RegistrationId = _registerationId
    /// request.PbxCdrDetailId = pbxCDRDetailId;
    /// </summary>
    [Serializable]
    public class ReqPbxGetCallNote : ReqLiveView
    {
        /// <summary>
        /// Id of the call record whose note is read.
        /// </summary>
        public string PbxCdrDetailId { get; set; }

        public override string ToString()
        {
            // base.ToString is not called, so RegistrationId does not appear in this text.
            return "PbxCdrDetailId: " + PbxCdrDetailId;
        }
    }
}
