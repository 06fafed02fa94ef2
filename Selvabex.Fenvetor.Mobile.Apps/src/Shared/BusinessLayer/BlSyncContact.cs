using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using System.Threading;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    /// <summary>
    /// Presenter for the contact-sync screen.
    /// </summary>
    public class BlSyncContact
    {
        EnUser user;
        IViewSyncContact view;

        public BlSyncContact(EnUser user)
        {
            this.user = user;
        }

        public void AddView(IViewSyncContact view)
        {
            this.view = view;
        }

        /// <summary>
        /// The upload runs on a background thread so the view can close at once without waiting for
        /// it. Nothing reports the upload result, and an exception on that thread is dropped.
        /// </summary>
        public void UploadUser()
        {
            if (view.UpaloadContact)
            {

                Thread t1 = new Thread(() =>
                    {

                        // The sync flag is set before the upload. Existing contact groups are
                        // passed back unchanged alongside the phone's contacts.
                        try
                        {
                            user.SyncMobileContacts = true;
                            user.SetContectsAndGroups(OsSpecific.GetAllContacts(), user.ConfContactGroups);
                        }
                        catch
                        {
                        }
                    });

                t1.Start();

            }

            view.CloseView();

        }

    }
}
