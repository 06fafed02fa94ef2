/*
 * Notification carrying updated PbxHuntGroupAgentInfo for a hunt group agent.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifPbxHuntGroupAgentUpdate : NotifBaseV11
    {
        public PbxHuntGroupAgentInfo AgentInfo { get; set; }
    }
}
