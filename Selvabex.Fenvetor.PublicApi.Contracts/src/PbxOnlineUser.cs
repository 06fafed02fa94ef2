/*
 * Describes one online PBX extension user as a serializable contract: account and user ids, where
 * the extension is registered, its status and timestamp, hunt-group membership, the account's
 * PbxConfiguration and the user's live calls. The constructor fills only the notification
 * subscriber list, and ToString nests the configuration, hunt group and live call texts into one
 * line.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
	[System.Serializable]
	public class PbxOnlineUser
	{

		/// <summary>
		/// A public field rather than a property, and the only collection the constructor creates,
		/// so HuntGroups and UserLiveCalls start null.
		/// </summary>
		public List<string> PbxCallNotificationSubscribers;
		public String AccountId{ get; set;}
		public String UserId{ get; set;}
		public String PbxAccountExtensionId{ get; set;}
		public String Extension{ get; set;}
		public String Domain{ get; set;}
		public String Switch{ get; set;}
		public String Contact{ get; set;}
		public PbxExtensionStatus Status{ get; set;}
		public DateTime TimeTs{ get; set;}
		public String HuntGroupId{ get; set;}	 
		public String CallId { get; set; }
		public List<PbxOnlineUserHuntGroupInfo> HuntGroups{ get; set;}
		public PbxConfiguration PbxConfiguration{ get; set;}
		public String UserName { get; set; }
		public String UserEmail { get; set; }
		public List<PbxUserLiveCall> UserLiveCalls { get; set;}
		public bool BusyInHuntGroup { get; set; }
		public string PartitionId { get; set; }
		public string PartnerId { get; set; }
		public bool PbxAutoWaitOnNote { get; set; }
		public string NetworkIP { get; set; }

		public PbxOnlineUser ()
		{
			PbxCallNotificationSubscribers = new List<string> ();
		}

		/// <summary>
		/// Leaves out UserName, UserEmail, CallId, PartitionId, PartnerId, NetworkIP and the
		/// subscriber list; a null PbxConfiguration prints as null.
		/// </summary>
		public override string ToString ()
		{
			string huntGroupIds = "null"; 
			string liveCalls = "null";

			if (HuntGroups != null) {
				foreach (PbxOnlineUserHuntGroupInfo hugInfo in HuntGroups) {
					huntGroupIds = huntGroupIds + " PbxOnlineUserHuntGroupInfo: " + hugInfo.ToString ();
				}
			}

			if (UserLiveCalls != null) {
				foreach (PbxUserLiveCall call in UserLiveCalls) {
					liveCalls = liveCalls + " LiveCall: " + call.ToString ();
				}
			}


			return "AccountId: " + AccountId + ", UserId: " + UserId + ", PbxAccountExtensionId: " + PbxAccountExtensionId + ", Extension: " + Extension + ", Domain: " + Domain + ", Switch: " + Switch + ", Contact: " + Contact + ", TimeTs: "
			+ TimeTs + ", Status: " + Status + ", HuntGroupId: " + HuntGroupId + ", PbxConfiguration: " + (this.PbxConfiguration == null ? "null" : this.PbxConfiguration.ToString ()) + ", huntGroupIds: " + huntGroupIds + ", UserLiveCalls: " +liveCalls + ", BusyInHuntGroup: " + BusyInHuntGroup + ", PbxAutoWaitOnNote: " + PbxAutoWaitOnNote;
		}
	}
}
