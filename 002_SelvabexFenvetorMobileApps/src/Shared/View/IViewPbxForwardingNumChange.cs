/*
 * Holds a forwarding number and a flag for forwarding on the extension, beside
 * ExternalCallingAllowed.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxForwardingNumChange
	{
		/// <summary>
		/// Write-only: business code can push this value in but cannot read it back from the view.
		/// </summary>
		bool ExternalCallingAllowed{set;}

		bool ForwardingOnExtension{get; set;}

		String ForwardingNumber{ get; set; }
	}
}
