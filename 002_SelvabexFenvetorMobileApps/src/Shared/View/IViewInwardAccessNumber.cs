/*
 * Exposes a single settable list of number strings.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewInwardAccessNumber
	{
		List<String> Numbers{ get; set; } 
	}
}
