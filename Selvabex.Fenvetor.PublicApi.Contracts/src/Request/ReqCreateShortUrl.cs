/*
 * Asks for a short form of the given URL; ToString appends that URL to the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqCreateShortUrl : ReqBaseV11
	{
		public string Url { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", Url: " + Url;
		}
	}
}
