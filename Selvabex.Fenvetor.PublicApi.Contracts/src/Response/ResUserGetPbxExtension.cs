/*
 * Returns PBX extensions along with ActualRecords. ToString joins the extensions with commas
 * through string.Join, which turns null entries into empty text, and prints "null" when the list
 * is missing.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetPbxExtension : RespBaseV11
	{
		public List<PbxExtension> Extensions { get; set; }

		public int ActualRecords { get; set; }

		public ResUserGetPbxExtension()
		{
		}

		public ResUserGetPbxExtension(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString() + ", ActualRecords  = " + ActualRecords + ", Extensions: " + ((Extensions == null) ? "null" : string.Join(",", Extensions));
		}
	}
}
