using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    /// var request = new Request.ReqPbxHuntGroupUpdate();
    /// request.HuntGroupId = _huntGroupId
    /// </summary>
    [Serializable]
    public class ReqPbxHuntGroupUpdate
    {
        public string HuntGroupId { get; set; }

        public override string ToString()
        {
            // A null HuntGroupId prints as empty text after the label.
            return "HuntGroupId: " + HuntGroupId;
        }
    }
}
