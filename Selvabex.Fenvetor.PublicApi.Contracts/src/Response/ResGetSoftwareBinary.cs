/*
 * Returns a software binary as a byte array; with no ToString override of its own, its text comes
 * from RespBaseV11.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResGetSoftwareBinary : RespBaseV11
	{
		public ResGetSoftwareBinary ()
		{
		}

		public ResGetSoftwareBinary (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public byte[] SoftwareBinary { get; set; }
	}
}
