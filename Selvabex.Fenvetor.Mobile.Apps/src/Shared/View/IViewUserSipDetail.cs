/*
 * Contract for a SIP account detail screen. It holds the domain, extension, inward access numbers,
 * account domains, registration status, online time, password and registration text, plus a loaded
 * flag. Each Show...View call receives the same BlUserSipDetail for the sub-screen it opens.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserSipDetail
    {
        string Domain { get; set; }
        string Extension { get; set; }
        List<string> InwardAccessNumbers { get; set; }
        List<string> AccountDomains { get; set; }
        PbxExtensionStatus Status { get; set; }
        DateTime OnlineTime { get; set; }
        string Password { get; set; }
        string RegistrationDetail { get; set; }

        /// <summary>
        /// DataLoaded is read/write, so it can be set from outside the view and checked before
        /// ShowDetail is called.
        /// </summary>
        bool DataLoaded { get; set; }
        void ShowError(string error);
        void ShowDetail();
        void ShowInwardAccessNumberView(BlUserSipDetail blUserSipDetail);
        void ShowAccountDomainsView(BlUserSipDetail blUserSipDetail);
        void ShowResetPbxPasswordView(BlUserSipDetail blUserSipDetail);
    }
}
