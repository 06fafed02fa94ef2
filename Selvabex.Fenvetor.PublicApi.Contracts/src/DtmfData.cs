/*
 * Data contracts describing live PBX state: active calls with the IVR digits collected on them,
 * hunt-group snapshots with agent and queue counts, per-agent and waiting-call details, dialer run
 * states, an agent's online hunt-group session, and the mapping of a dialed number to PBX targets.
 * The types only hold values and nest one another, as PbxHuntGroupAgentInfo holds a
 * PbxHuntGroupAnsweredCallInfo. Most override ToString to build one-line log text, while
 * PbxActiveCall and HuntGroupSnapShot keep the default, which yields just the type name.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    /// <summary>
    /// One name/value pair of IVR input; a call carries a list of these in PbxActiveCall.IvrDigits.
    /// </summary>
    [Serializable]
    public class IvrDigit
    {
        public string Field { get; set; }
        public string Value { get; set; }
        public override string ToString()
        {
            return "Field: " + Field + ", Value: " + Value;
        }
    }

    /// <summary>
    /// Snapshot of one call in progress; with no ToString override, logging it prints only the type
    /// name, not its fields.
    /// </summary>
    [Serializable]
    public class PbxActiveCall
    {
        public string UserId { get; set; }
        public PbxCallType CallType { get; set; }
        public string Extension { get; set; }
        public string Name { get; set; }
        public PbxExtensionType ExtensionType { get; set; }
        public string SwitchName { get; set; }
        public string CallIdCaller { get; set; }
        public string Ani { get; set; }
        public string Dnis { get; set; }
        public bool Inbound { get; set; }
        /// <summary>
        /// Nothing here creates the list, so it stays null until a caller assigns one.
        /// </summary>
        public List<IvrDigit> IvrDigits { get; set; }
        public DateTime TimeTs { get; set; }

        public string PbxCdrDetailId { get; set; }
    }

    // if the tele agent is not register to huntgroup, he cannot accept calls from huntgroup.
    // huntgroupdial is like acc run, so pbxhuntgroup cannot be operated, huntgroupsnapshot can be operated.

    [Serializable]
    public class HuntGroupSnapShot
    {
        /// <summary>
        /// View of a hunt group's configuration and current load, combining account identity,
        /// distribution settings and call counters.
        /// </summary>
        public string Id { get; set; }
        public string AccountId { get; set; }
        public string PartitionId { get; set; } // not very useful.
        public string PartnerId { get; set; }   // very useful.

        public string AccountName { get; set; }
        public string Name { get; set; }
        public PbxCallDistributionStrategy DistributionStrategy { get; set; }
        public bool AgentLoginRequired { get; set; }

        public string HuntGroupCode { get; set; }

        /// <summary>
        /// The counts are independent plain ints; nothing in this class ties OnlineAgentCount to
        /// TotalAgentCount or checks that values are non-negative.
        /// </summary>
        public int TotalAgentCount { get; set; }
        public int OnlineAgentCount { get; set; }

        public int WaitingCalls { get; set; }
        public int AnsweredCalls { get; set; }
        public int AverageWaitingSec { get; set; }

        public bool Record { get; set; }
    }

    /// <summary>
    /// A call answered by a hunt-group agent; it matches PbxHuntGroupWaitingCallInfo field for
    /// field except that AnswerTs takes the place of EntryTs.
    /// </summary>
    [Serializable]
    public class PbxHuntGroupAnsweredCallInfo
    {
        public string CallId { get; set; }
        public string SwitchName { get; set; }
        public string Ani { get; set; }
        public DateTime AnswerTs { get; set; }
        public int DurationSec { get; set; }

        public override string ToString()
        {
            return "CallId: " + CallId + ", SwitchName: " + SwitchName + ", Ani: " + Ani + ", AnswerTs: " + AnswerTs + ", DurationSec: " + DurationSec;
        }
    }

    [Serializable]
    public class PbxHuntGroupAgentInfo
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string PbxAccountExtensionId { get; set; }
        public string Extension { get; set; }
        public DateTime OnlineTs { get; set; }
        public int OnlineDurationSec { get; set; }
        public PbxExtensionStatus Status { get; set; }
        public PbxHuntGroupAnsweredCallInfo CallInfo { get; set; }

        // if he accept quickdial, he will be busy, then return from huntgroup.
        public bool BusyInHuntGroup { get; set; }

        public override string ToString()
        {
            // A null CallInfo is written as the text "null", so an agent with no call can be
            // logged without a NullReferenceException.
            return "UserId: " + UserId + ", UserName: " + UserName + ", UserEmail: " + UserEmail + ", PbxAccountExtensionId: " + PbxAccountExtensionId +
                ", Extension: " + Extension + ", Online: " + Status + ", OnlineTs: " + OnlineTs + ", OnlineDurationSec: " + OnlineDurationSec +
                ", CallInfo: " + (CallInfo == null ? "null" : CallInfo.ToString()) + ", BusyInHuntGroup: " + BusyInHuntGroup;
        }
    }

    [Serializable]
    public class PbxHuntGroupWaitingCallInfo
    {
        public string CallId { get; set; }
        public string SwitchName { get; set; }
        public string Ani { get; set; }
        public DateTime EntryTs { get; set; }
        public int DurationSec { get; set; }
        public override string ToString()
        {
            return "CallId: " + CallId + ", SwitchName: " + SwitchName + ", Ani: " + Ani + ", EntryTs: " + EntryTs + ", DurationSec: " + DurationSec;
        }
    }

    /// <summary>
    /// Run state of one PBX dialer, keyed by PbxDialerId, with Pause marking whether it is held;
    /// PbxHuntGroupDialerRunningInfo has the same shape for hunt-group dialers.
    /// </summary>
    [Serializable]
    public class PbxDialerRunningInfo
    {
        public string PbxDialerId { get; set; }

        public bool Pause { get; set; }

        public override string ToString()
        {
            return "PbxDialerId: " + PbxDialerId + ", Pause: " + Pause;
        }
    }

    [Serializable]
    public class PbxHuntGroupDialerRunningInfo
    {
        public string PbxHuntGroupDialerId { get; set; }

        public bool Pause { get; set; }

        public override string ToString()
        {
            return "PbxHuntGroupDialerId: " + PbxHuntGroupDialerId + ", Pause: " + Pause;
        }
    }

    // Online HuntGroup from account user login PbxHuntGroup platform.
    [Serializable]
    public class PbxOnlineUserHuntGroupInfo
    {
        /// <summary>
        /// Identifies the hunt group the agent is online in and when that session began.
        /// </summary>
        public string HuntGroupId { get; set; }
        public DateTime OnlineTs { get; set; }

        // used to record the time for the agent busy after login.
        public string PbxHuntGroupUserLoginLogId { get; set; }

        public override string ToString()
        {
            return "HuntGroupId: " + HuntGroupId + ", OnlineTs: " + OnlineTs + ", PbxHuntGroupUserLoginLogId: " + PbxHuntGroupUserLoginLogId;
        }
    }

    // for Conference dnis.
    [Serializable]
    public class AccountPbxDnis
    {
        public string Dnis { get; set; }

        public string VisualAddress { get; set; }

        // for conference it is mainDnis and ConferenceConfirmationCode.
        public List<string> PbxDnisIds { get; set; }

        // if PBX need forward, it is PbxExtension's Extension number.
        public string PbxAccountExtensionId { get; set; }

        public override string ToString()
        {
            var dnisIdStr = "null";
            if (PbxDnisIds != null)
            {
                // Each id is followed by ", ", so a non-empty list leaves a trailing separator in
                // the output.
                foreach (var pbxDnisId in PbxDnisIds)
                {
                    dnisIdStr = dnisIdStr + pbxDnisId + ", ";
                }
            }
            return "Dnis: " + Dnis + ", VisualAddress: " + VisualAddress + ", PbxDnisIds: " + dnisIdStr + ", PbxAccountExtensionId: " + PbxAccountExtensionId;
        }
    }
}
