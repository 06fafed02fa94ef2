using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var request = new Request.ReqPbxSetCallNote();
    /// request.RegistrationId = _registerationId
    /// request.PbxCdrDetailId = pbxCDRDetailId;
    /// request.Note = noteToSet;
    /// </summary>
    [Serializable]
    public class ReqPbxSetCallNote : ReqLiveView
    {
        public string PbxCdrDetailId { get; set; }
        public string Note { get; set; }

        public override string ToString()
        {
            // base.ToString is not called, so RegistrationId does not appear. A null Note prints
            // as empty text.
            return "PbxCdrDetailId: " + PbxCdrDetailId + ", Note: " + Note;
        }

    }
}
