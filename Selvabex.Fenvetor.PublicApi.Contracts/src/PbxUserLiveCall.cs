/*
 * Holds one live call of a PBX user as a serializable contract: caller and dialled numbers,
 * direction, collected IVR digits, call type, and the linked extension and CDR detail ids.
 * ToString flattens it into one log line.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
	[System.Serializable]
	public class PbxUserLiveCall
	{
		public string UserId{ get; set;}

		public string SwitchName{ get; set;}

		public string CallIdCaller{ get; set;}

		public string Ani{ get; set;}

		public string Dnis{ get; set;}

		public bool Inbound{ get; set;}

		public List<IvrDigit> IvrDigits{ get; set;}

		public DateTime TimeTs{ get; set;}
 
		public PbxCallType CallType{ get; set;}

		public string PbxAccountExtensionId{ get; set;}

		public string PbxCdrDetailId{ get; set;}
	
		public override string ToString ()
		{
			// A null or empty IvrDigits list leaves this empty; two digits x and y give " Digit: x
			// Digit: y".
			string digits = "";
			if (IvrDigits != null) {
				foreach (IvrDigit dg in IvrDigits) {
					digits = digits + " Digit: " + dg.ToString ();
				}
			}
			return "UserId: " + UserId + ", SwitchName: " + SwitchName + ", CallIdCaller: " + CallIdCaller + ", Ani: " + Ani + ", Dnis: " + Dnis + ", Inbound: " + Inbound + ", Ivrdigits: " + digits + ", TimeTs: " + TimeTs.ToString () + ", CallType: "
			+ CallType + ", PbxAccountExtensionId: " + PbxAccountExtensionId + ", PbxCdrDetailId: " + PbxCdrDetailId;
		}
	}
}
