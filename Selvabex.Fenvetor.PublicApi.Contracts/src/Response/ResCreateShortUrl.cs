/*
 * Returns the created short URL as a string; it declares no ToString override, so its text comes
 * from RespBaseV11.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResCreateShortUrl: RespBaseV11
	{
		public ResCreateShortUrl ()
		{
		}

		public ResCreateShortUrl (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public string ShortUrl { get; set; }
	}
}
