/*
 * Exposes one settable list of domain strings.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxDomain
	{
		List<String> Domains { get; set; }
	}
}
