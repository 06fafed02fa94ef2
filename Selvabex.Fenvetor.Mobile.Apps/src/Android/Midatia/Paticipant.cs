/*
 * Shows the participants of a conference being scheduled or edited, acting as the view for a
 * BlScheduleEditConference business object. OnCreate reads that object from
 * SharedObjects.EditScheduleBl, clears the slot and registers the activity with
 * AddConferenceParticipantView. OnResume then renders whatever the Participnats property holds.
 * The add button asks the business object to show the add screen, and ShowAddParticipantView
 * passes the object on through the same shared slot.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so rotation does not recreate
    /// the activity. A recreated activity would re-run OnCreate, find the shared slot already
    /// cleared and finish.
    /// </summary>
    [Activity(Label = "paticipant",ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize )]
    public class Paticipant : Activity, IViewConferenceParticipnat
    {
        #region private variables
        private TextView txtWarningMsg;    
        private ListView participantListView;
        private Button btnAddParticipant;

        private BlScheduleEditConference editScheduleBl;
        #endregion

        #region properties
        /// <summary>
        /// Read only in OnResume. Both null and an empty list show the warning text instead of the
        /// list.
        /// </summary>
        public List<ConferenceParticipant> Participnats { get; set; }
        #endregion

        #region methods
        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }
        public void RefreshData()
        {
        }
        /// <summary>
        /// The parameter is not used. The field editScheduleBl is what goes back into the shared
        /// slot before AddParticipant starts, mirroring how OnCreate receives it.
        /// </summary>
        public void ShowAddParticipantView(BlScheduleEditConference blScheduleEditConference)
        {
            SharedObjects.EditScheduleBl = editScheduleBl;
            var intent = new Intent(this, typeof(AddParticipant));
            StartActivity(intent);
        }
        #endregion

        #region events
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Create your application here
            SetContentView(Resource.Layout.ParticipantLayout);

            // The back action lets the business object run its closing step before the activity
            // finishes.
            CustomActionBar customActionBar = new CustomActionBar(this, Resource.String.participants, Resource.Drawable.icon, () =>
            {
                editScheduleBl.BeforeCloseConferenceParticipantView();
                this.Finish();
            }, 0, null);

            //get referance to all child control
            this.txtWarningMsg = FindViewById<TextView>(Resource.Id.txtWarningMsg);
            this.participantListView = FindViewById<ListView>(Resource.Id.participantListView);
            this.btnAddParticipant = FindViewById<Button>(Resource.Id.btnAddParticipant);

            SetCustomFont();

            // The slot is cleared right after reading, so the object is handed over once. When the
            // slot is empty, the screen finishes before any handler is attached.
            editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            SharedObjects.EditScheduleBl = null;
            if (editScheduleBl == null)
            {
                Finish();
                return;
            }

            editScheduleBl.AddConferenceParticipantView(this);
            btnAddParticipant.Click += BtnAddParticipant_Click;
        }

        void BtnAddParticipant_Click(object sender, EventArgs e)
        {
            editScheduleBl.AskToShowAddParticipantView();
        }

        protected override void OnResume()
        {
            base.OnResume();

            //show participant
            if ((Participnats == null) || (Participnats.Count == 0))
            {
                this.txtWarningMsg.Visibility = ViewStates.Visible;
            }
            else
            {
                this.txtWarningMsg.Visibility = ViewStates.Gone;
                this.participantListView.Adapter = new ParticipantAdpter(this, Participnats);
            }
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(this.txtWarningMsg);
            CustomisePropertyOfControl.SetCustomiseBoldFont(this.btnAddParticipant);
        }
        #endregion
    }
}
