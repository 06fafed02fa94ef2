/*
 * Requests a software version by Code; ToString appends "Code: " directly after the base text,
 * with no separator.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqGetSoftwareVersion : ReqBaseV11
	{
		public string Code { get; set; }

		public override string ToString()
		{
			return base.ToString() + "Code: " + Code;
		}
	}
}
