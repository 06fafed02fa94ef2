/*
 * Lists a conference's participant call records with a search box and opens a detail screen for a
 * tapped participant. The business-layer object comes in through SharedObjects and, as on the log
 * detail screen, is handed to the next screen the same way. Filtering is delegated: each text
 * change asks the business layer to filter, and SearchText exposes the box's text for it to read
 * or reset.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;

using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	[Activity (Label = "ConferenceParticipantLog")]			
	public class ConferenceParticipantLog : Activity, IViewConferenceParticipantLog
	{
		
		TextView txtSearch;
		ListView listviewParticipant;
		ConferenceParticipantLogAdapter conferenceParticipantLogAdapter;
		public List<ParticipantCdr> Participants { get; set;}
		public ParticipantCdr SelecedParticipant {get; set;}
		BlConferenceLog blConferenceLog;

		/// <summary>
		/// Reads and writes the box directly, so it works only after OnCreate has found txtSearch.
		/// </summary>
		public string SearchText {
			get {
                return txtSearch.Text;
			}
			set  {
                txtSearch.Text = value;
			}
		}

		public void ShowParticipantLogDetialView (BlConferenceLog blConferenceLog)
		{
			SharedObjects.ConferenceLog = blConferenceLog;
			var participantLogDetail = new Intent (this, typeof(ConferenceParticipantLogDetail));
			this.StartActivity (participantLogDetail);
		}

		/// <summary>
		/// Only tells the adapter to redraw; no data is passed to it here.
		/// </summary>
		public void ReloadView ()
		{
			conferenceParticipantLogAdapter.NotifyDataSetChanged ();
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			this.SetContentView (Resource.Layout.participant_view);
			blConferenceLog = (BlConferenceLog)SharedObjects.ConferenceLog;
			SharedObjects.ConferenceLog = null;
			if (blConferenceLog == null) {
				Finish ();
				return;
			}
			this.SetContentView (Resource.Layout.participant_view);
			CustomActionBar customActionBar = new CustomActionBar (this,Resource.String.participantcdr, Resource.Drawable.back,null);		
			listviewParticipant = FindViewById<ListView> (Resource.Id.listView);
			listviewParticipant.ItemClick += ListviewParticipant_ItemClick;
			txtSearch = FindViewById<EditText> (Resource.Id.txtSearch);
			txtSearch.TextChanged += (sender, e) => {

				blConferenceLog.AskToFilterParticipantsLogs ();

			};
			blConferenceLog.AddConferenceParticipantLogView (this);
			conferenceParticipantLogAdapter = new ConferenceParticipantLogAdapter (this);
			listviewParticipant.Adapter = conferenceParticipantLogAdapter; 
		}

		void ListviewParticipant_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The tapped position indexes Participants directly, so that list must be in the same
			// order as the rows shown. The selection is stored before the business layer is asked
			// to show the detail, so it can read the selection through SelecedParticipant.
			SelecedParticipant = Participants[e.Position];
			blConferenceLog.AskToShowParticipantLogDetail ();
		}
		
	

	}
}
