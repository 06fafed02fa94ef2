/*
 * Shows one conference record's summary as six fixed rows and opens the participant log from the
 * last row. The business-layer object arrives through SharedObjects and is handed to the next
 * screen the same way. After registering with that object, the screen reads its own properties to
 * build the rows, so whatever values registration sets on them are what the rows show.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Text;
using Android.Content.PM;
using Android.Views;

using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	[Activity (Label = "ConferenceLogDetail")]			
	public class ConferenceLogDetail : Activity, IViewConferenceLogDetail
	{
		ListView listView;
        List<DetailConferenceList> details;
		BlConferenceLog blConferenceLog;
		public string ConferenceName { get; set;}
		public string ConfermationCode { get; set;}
        public DateTime StartTime { get; set;}
        public double Duration { get; set;}
		public double TotalUsage { get; set;}
		public int TotalParticipant { get; set;}

		public void ShowConferenceParticipantLogs (BlConferenceLog blConferenceLog)
		{
            // ConferenceParticipantLog reads and clears this slot in its OnCreate, so it has to be
            // filled before StartActivity.
            SharedObjects.ConferenceLog = blConferenceLog;

			var conferenceParticipantLog = new Intent (this, typeof(ConferenceParticipantLog));
			this.StartActivity (conferenceParticipantLog);
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			blConferenceLog = (BlConferenceLog)SharedObjects.ConferenceLog;
			SharedObjects.ConferenceLog = null;
			// The hand-off slot was just cleared, so opening this screen again without a fresh
			// hand-off closes it at once.
			if (blConferenceLog == null) {
				Finish ();
				return;
			}
			this.SetContentView (Resource.Layout.conferencelog_view);
			CustomActionBar customActionBar = new CustomActionBar (this,Resource.String.conferenceLogDetail_label, Resource.Drawable.back,null);		
			listView = FindViewById<ListView> (Resource.Id.listView);
			listView.ItemClick += ListView_ItemClick;
			// Registration comes before the row list is built, because the rows read
			// ConferenceName and the other properties right below. Any property left unset shows
			// its default, such as null text or 0.
			blConferenceLog.AddConferenceLogDetailView (this);
            this.details = new List<DetailConferenceList>{
					new DetailConferenceList{Heading = GetString (Resource.String.switchConference_ConferenceName), subHeading = ConferenceName},
					new DetailConferenceList{Heading = GetString (Resource.String.info_confermation), subHeading = ConfermationCode},
					new DetailConferenceList{Heading = GetString (Resource.String.StartTime), subHeading = Utility.GetFormatedDateTime(StartTime)},
					new DetailConferenceList{Heading = GetString (Resource.String.TotalDuration), subHeading = Duration.ToString()},
					new DetailConferenceList{Heading = GetString (Resource.String.participantcdr_softphone), subHeading = TotalUsage.ToString()},
					new DetailConferenceList{Heading = GetString (Resource.String.viewParticipantLog), subHeading = TotalParticipant.ToString(),imageId =  Resource.Drawable.Menu_arrow},
     				};
			listView.Adapter = new ConferenceLogDetailAdapter (this, details);
		}   
		
	void ListView_ItemClick (object sender, AdapterView.ItemClickEventArgs e){
            // Position 5 is the participant-count row, the only one with an arrow. Reordering the
            // rows above means changing this index.
            if(e.Position==5)
                blConferenceLog.AskToShowConferenceParticipantLog();
		}
	}
}
