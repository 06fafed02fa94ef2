/*
 * Contract for an ACD list screen. It holds the list and the current selection, shows data and
 * errors, and opens a detail view that is given the BlUserAcd.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserAcd
    {
        List<ACD> Acds { get; set; }
        ACD SelectedAcd { get; set; }

        void ShowData();

        void ShowError(string error);

        void ShowAcdDetailView(BlUserAcd blUserAcd);
    }
}
