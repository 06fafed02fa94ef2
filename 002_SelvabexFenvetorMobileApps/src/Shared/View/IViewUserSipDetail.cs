/*
 * Exposes SIP account data: domain, extension, inward access numbers, account domains,
 * PbxExtensionStatus, online time, password and registration text. A DataLoaded flag accompanies
 * ShowDetail, and three sub-screens each receive the same BlUserSipDetail instance.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserSipDetail
	{
		string Domain{ get; set; }

		string Extension{ get; set; }

		List<String> InwardAccessNumbers{ get; set; }

        List<String> AccountDomains{ get; set; }

		PbxExtensionStatus Status{ get; set; }

        DateTime OnlineTime { get; set; }

        string Password { get; set; }

		/// <summary>
		/// Plain text, separate from the Status value.
		/// </summary>
		string RegistrationDetail{ get; set;}

		bool DataLoaded{ get; set; }

		void ShowError(string error);

		void ShowDetail();

		void ShowInwardAccessNumberView(BlUserSipDetail blUserSipDetail);

		void ShowAccountDomainsView(BlUserSipDetail blUserSipDetail);

        void ShowResetPbxPasswordView(BlUserSipDetail blUserSipDetail);
	}
}
