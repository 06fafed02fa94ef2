/*
 * Carries an API key and numbers for a DND add. Because the class derives from object,
 * base.ToString() yields the type name, and APIKey stays out of the text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqDNDAdd
	{
		public string APIKey { get; set; }

		public List<string> Numbers { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", Numbers: " + ((Numbers == null) ? "Null" : string.Join(",", Numbers));
		}
	}
}
