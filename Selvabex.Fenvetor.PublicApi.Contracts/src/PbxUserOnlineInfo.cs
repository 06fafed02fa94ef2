/*
 * Snapshot of one extension's registration: current and next status, where and when it registered,
 * whether it is online, and its network IP. ToString prints all nine properties in declaration
 * order.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
	[System.Serializable]
	public class PbxUserOnlineInfo
	{
		public PbxExtensionStatus Status{ get; set;}
		public String Extension{ get; set;}
		public String Domain{ get; set;}
		public String Switch{ get; set;}
		public String Contact{ get; set;}
		public DateTime TimeTs{ get; set;}
		public bool Online{ get; set;}
		public PbxExtensionStatus NextStatus{ get; set;}
		public String NetworkIP { get; set; }

		public override string ToString ()
		{
			return "Status: " + Status + ", Extension: " + Extension + ", Domain: " + Domain + ", Switch: " + Switch + ", Contact: " + Contact + ", TimeTs: " + TimeTs + ", Online: " + Online + ", NextStatus: " + NextStatus + ", NetworkIP: " + NetworkIP;
		}
	}
}
