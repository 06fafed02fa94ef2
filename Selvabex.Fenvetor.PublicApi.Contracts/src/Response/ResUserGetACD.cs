/*
 * Returns a user's ACD list; ToString joins each ACD's own text with commas after the base part,
 * so entries a and b print as a,b, and a null list prints null.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResUserGetACD : RespBaseV11
	{
		public ResUserGetACD ()
		{
		}

		public ResUserGetACD (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public List<ACD> ACDs{ get; set;}

		public override string ToString ()
		{
			return base.ToString () + ", ACDs: " + (ACDs == null ? "null" : String.Join<ACD> (",", ACDs));
		}
	}
}
