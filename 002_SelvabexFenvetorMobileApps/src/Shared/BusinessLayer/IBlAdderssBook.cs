namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    using System.Linq;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents addressbook interface
    /// </summary>
    public interface IBlAdderssBook
    {
        /// <summary>
        /// Adds the addres book.
        /// </summary>
        /// <param name="view">Instance of Address book</param>
        void AddIViewAddressBook(IViewAddresBook view);

        /// <summary>
        /// Call this method to load data from cache
        /// </summary>
        void LoadAddressBook();

        /// <summary>
        /// Call this method after data loaded from cache
        /// </summary>
        void AfterLoadAddressBook();

        /// <summary>
        /// Adds the number to contact.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="status">The status.</param>
        /// <returns>Return true if success</returns>
        bool AddContects(string number, bool status);

        /// <summary>
        ///  call this method to ask for filtered value
        /// </summary>
        /// <param name="key">filter key value</param>
        void AskToFilter(string key);

        /// <summary>
        /// Closes the address book.
        /// </summary>
        void CloseIViewAddressBook();
    }
}
