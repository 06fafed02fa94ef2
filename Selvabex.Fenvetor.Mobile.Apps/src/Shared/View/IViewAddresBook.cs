/*
 * Address book screen whose NumberStatus maps each number to a flag and which redraws from a
 * filtered contact list.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewAddresBook
    {
        Dictionary<string, bool> NumberStatus { get; set; }
        void RefershData(List<ConferenceParticipant> filteredContects);
    }
}
