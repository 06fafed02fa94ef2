/*
 * Shows a two-button prompt about uploading contacts. It takes its BlSyncContact from
 * SharedObjects and registers itself as that object's view. Each button records the choice in
 * UpaloadContact and then calls UploadUser. CloseView finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "SyncContact")]
    public class SyncContact : Activity, IViewSyncContact
    {
        private BlSyncContact sycContactBl;
        public bool UpaloadContact { get; set; }

        public void CloseView()
        {
            Finish();
        }

        /// <summary>
        /// The business object is handed over through SharedObjects.sycContact and cleared once
        /// taken, so it must be set before each launch.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Window features must be requested before SetContentView, or Android throws.
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.SyncContact);
            // Orientation stays fixed when the device turns. This matters because a recreated
            // activity would find the handover slot already cleared and close itself.
            RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Nosensor;
            Button btnYes = FindViewById<Button>(Resource.Id.btnYes);
            Button btnSkip = FindViewById<Button>(Resource.Id.btnSkip);

            CustomisePropertyOfControl.SetCustomiseNormalFont(btnYes);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnSkip);
            sycContactBl = (BlSyncContact)SharedObjects.sycContact;
            SharedObjects.sycContact = null;
            if (sycContactBl == null)
            {
                Finish();
                return;
            }
            sycContactBl.AddView(this);
            // Click handlers are attached only after a business object has been found, so a screen
            // that finishes early never calls UploadUser.
            btnYes.Click += BtnYes_Click;
            btnSkip.Click += BtnSkip_Click;
        }

        /// <summary>
        /// Both buttons set UpaloadContact before calling UploadUser, which may read it through
        /// IViewSyncContact.
        /// </summary>
        private void BtnSkip_Click(object sender, System.EventArgs e)
        {
            UpaloadContact = false;
            sycContactBl.UploadUser();
        }

        private void BtnYes_Click(object sender, System.EventArgs e)
        {
            UpaloadContact = true;
            sycContactBl.UploadUser();
        }
    }
}
