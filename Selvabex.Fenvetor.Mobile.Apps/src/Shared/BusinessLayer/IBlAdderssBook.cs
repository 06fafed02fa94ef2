/*
 * Contract for address book logic: a view is attached with AddIViewAddressBook and detached with
 * CloseIViewAddressBook, and in between contacts are loaded, filtered by key and added by number.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public interface IBlAdderssBook
    {
        void AddIViewAddressBook(IViewAddresBook view);
        void LoadAddressBook();
        void AfterLoadAddressBook();
        bool AddContects(string number, bool status);
        void AskToFilter(string key);
        void CloseIViewAddressBook();
    }
}
