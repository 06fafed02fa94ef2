namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents Addresbook view contract
    /// </summary>
    public interface IViewAddresBook
    {
        /// <summary>
        /// Gets or sets all numbers.
        /// </summary>
        /// <value>All numbers.</value>
        Dictionary<string, bool> NumberStatus { get; set; }

        /// <summary>
        /// Call this method to refersh data in addressbook
        /// </summary>
        /// <param name="filteredContects">filtered contects</param>
        void RefershData(List<ConferenceParticipant> filteredContects);
    }
}
