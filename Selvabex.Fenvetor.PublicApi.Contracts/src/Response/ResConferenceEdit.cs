/*
 * Response to a conference edit that returns the Conference object; ToString prints only the base
 * part, so the conference never reaches the log line.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceEdit : RespBaseV11
	{
		public ResConferenceEdit ()
		{
		}

		public ResConferenceEdit (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public Conference Conference{ get; set;}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
