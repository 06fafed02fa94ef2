/*
 * Lists the participants of a conference that is being scheduled or edited, and shows a warning
 * text instead when there are none. On create it takes the BlScheduleEditConference object from
 * SharedObjects, clears that slot and registers itself with it. The add button and the title bar's
 * back action are forwarded to that object. When asked to show the add-participant screen, it puts
 * the object back into SharedObjects and starts AddParticipant. The list is rebuilt in OnResume
 * from Participnats.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    #region our paticipant.class show conference particpant info
    /// <summary>
    /// it shows all conference participnat
    /// </summary>
    [Activity(Label = "paticipant", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Paticipant : Activity, IViewConferenceParticipnat
    {
        #region all local variable
        /// <summary>
        /// all localvariable of class
        /// </summary>
        private TextView txtWarningMsg;
        private ListView participantListView;
        private Button btnAddParticipant;
        /// <summary>
        /// Taken over from SharedObjects in OnCreate; every button, back action and hand-off below
        /// goes through this object.
        /// </summary>
        private BlScheduleEditConference editScheduleBl;
        #endregion

        #region IViewCommon implementation of InterNetNotAvailable

        #region implementation of  interface variabel list of conference participant
        /// <summary>
        /// list of onference participant
        /// </summary>
        public List<ConferenceParticipant> Participnats
        {
            // This class never assigns the list itself; it holds whatever the registered
            // business-layer object or another caller sets through the interface.
            get;
            set;
        }
        #endregion

        #region implementation of interface method
        /// <summary>
        /// method ro show message
        /// </summary>
        /// <param name="message"></param>
        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }
        #endregion

        #region refresh view method
        /// <summary>
        /// refres view method not using use only for interface defination
        /// </summary>
        public void RefreshData()
        {
        }
        #endregion
        #endregion

        #region implementation of IViewConferenceParticipnat method of show AddParticipantView show add participant view window
        /// <summary>
        /// method of show AddParticipantView show add participant view window
        /// </summary>
        /// <param name="blScheduleEditConference"></param>
        public void ShowAddParticipantView(BlScheduleEditConference blScheduleEditConference)
        {
            // Puts the business-layer object back into the shared slot so the next activity can
            // take it, since OnCreate cleared the slot.
            SharedObjects.EditScheduleBl = editScheduleBl;

            var addParticipantView = new Intent(this, typeof(AddParticipant));
            StartActivity(addParticipantView);
        }
        #endregion

        #region oncreat method initilize all local veriable
        /// <summary>
        /// onfcreate methdo initilize all local variable
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Paticipant);

            // The back action lets the business layer run its closing step before the activity is
            // finished.
            CustomActionBar cActionBar = new CustomActionBar(this, Resource.String.ParticipantTitleBarTitle, Resource.Drawable.BackPress, () =>
            {
                editScheduleBl.BeforeCloseConferenceParticipantView();
                this.Finish();
            });

    
            txtWarningMsg = FindViewById<TextView>(Resource.Id.txtWarningMsg);
            participantListView = FindViewById<ListView>(Resource.Id.Participiant_listView);
            btnAddParticipant = FindViewById<Button>(Resource.Id.btnAddParticipant);
            // Branding and fonts are applied only after the views are looked up, because these
            // calls need non-null controls.
            CustomisePropertyOfControl.SetBrandingSpecificButton(btnAddParticipant);
            SetCustomFont();
            // The shared slot is read once and cleared, so the object is handed from one activity
            // to the next instead of staying in SharedObjects.
            editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            SharedObjects.EditScheduleBl = null;
            // Registration lets the business layer call back into this activity through
            // IViewConferenceParticipnat.
            editScheduleBl.AddConferenceParticipantView(this);

         

            // The button only asks the business layer; the screen switch comes back through
            // ShowAddParticipantView.
            btnAddParticipant.Click += BtnAddParticipant_Click;
        }
        #endregion

        #region event btnAssParticipnat click aseked to add participnat view
        /// <summary>
        /// event btnAssParticipnat click aseked to add participnat view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddParticipant_Click(object sender, EventArgs e)
        {
            editScheduleBl.AskToShowAddParticipantView();
        }
        #endregion


        #region override method of resume
        /// <summary>
        /// override method of resume, initilizes all participant info
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // A null list and an empty list are treated the same and show only the warning text.
            if (Participnats == null || Participnats.Count == 0)
            {
                txtWarningMsg.Visibility = ViewStates.Visible;
            }
            else
            {
                txtWarningMsg.Visibility = ViewStates.Gone;
                // A fresh adapter is built on each resume with content, so participants added on
                // another screen show up on return.
                participantListView.Adapter = new ParticipantAdpter(this, Participnats);
            }
        }
        #endregion

        #region set font 
        /// <summary>
        /// set custome font
        /// </summary>
        private void SetCustomFont()
        {
            // The warning uses the normal font and the add button uses the bold font.
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtWarningMsg);
			CustomisePropertyOfControl.SetCustomiseBoldFont(btnAddParticipant);
        }
        #endregion
    }
    #endregion
}
