/*
 * Shows a fixed six-row summary of one conference and opens its participant list on request. The
 * BlConferenceLog instance arrives through the SharedObjects.ConferenceLog slot, which OnCreate
 * empties as soon as it reads it. The activity then registers itself with that object and builds
 * rows from its own public properties. Tapping the participant-count row asks the business layer
 * to continue, which calls back ShowConferenceParticipantLogs to put the same object back in the
 * slot and start the participant activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Android.Content.PM;
using Android.Content.Res;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	/// <summary>
	/// This class will show the log detail of a selected conference 
	/// </summary>
	[Activity(Label = "ConferenceLogDetail",ConfigurationChanges=ConfigChanges.Orientation|ConfigChanges.ScreenSize)]			
	public class ConferenceLogDetail : Activity, IViewConferenceLogDetail
	{

		ListView listView;	
		List<DetailConferenceList> details;
		BlConferenceLog blConferenceLog;

		public string ConferenceName { get; set; }

		public string ConfermationCode { get; set; }

		public DateTime StartTime { get; set; }

		public double Duration { get; set; }

		public double TotalUsage { get; set; }

		public int TotalParticipant { get; set; }
		
		/// <summary>
		/// This method show the participants log view
		/// </summary>
		/// <param name="blConferenceLog">Bl conference log</param>
		public void ShowConferenceParticipantLogs(BlConferenceLog blConferenceLog)
		{
			// The slot must be filled before StartActivity, since the next activity reads and
			// clears it in its own OnCreate.
			SharedObjects.ConferenceLog=blConferenceLog;
			Intent intent=new Intent(this,typeof(ConferenceParticipantLog));
			StartActivity(intent);
		}

		//OnCreate of activity this method will called
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			blConferenceLog=(BlConferenceLog)SharedObjects.ConferenceLog;
			// Clearing the slot right away keeps a later activity from picking up this conference
			// by mistake.
			SharedObjects.ConferenceLog=null;
			// Without a conference object there is nothing to show, so the activity closes before
			// inflating any layout.
			if(blConferenceLog==null)
			{
				Finish();
				return;
			}
			SetContentView(Resource.Layout.ConferenceLogDetail);
			new CustomActionBar(this,Resource.String.ConferenceLogDetail);
			listView = FindViewById<ListView>(Resource.Id.listViewLogDetail);;
			listView.ItemClick+=new EventHandler<AdapterView.ItemClickEventArgs>(ListView_ItemClick);
			// Registration comes before the rows are built because the rows read ConferenceName,
			// Duration and the other properties, which must hold their values by then.
			blConferenceLog.AddConferenceLogDetailView(this);
			details=new List<DetailConferenceList>();
			details.Add(new DetailConferenceList(){Heading=GetString(Resource.String.confernceName), subHeading=ConferenceName});
			details.Add(new DetailConferenceList(){Heading=GetString(Resource.String.confCode), subHeading=ConfermationCode});
			details.Add(new DetailConferenceList(){Heading=GetString(Resource.String.StartTime), subHeading=Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetFormatedDateTime(StartTime)});
			details.Add(new DetailConferenceList(){Heading=GetString(Resource.String.duration), subHeading=Duration.ToString()});
			details.Add(new DetailConferenceList(){Heading=GetString(Resource.String.Usage), subHeading=TotalUsage.ToString()});
			details.Add(new DetailConferenceList(){Heading=GetString(Resource.String.noOfParticipant), subHeading=TotalParticipant.ToString(),imageId=Resource.Drawable.arrow});
			listView.Adapter=new ConferenceLogDetailAdapter(this,details);
		}
		
		 /// <summary>
        /// ListView item click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Item click event</param>
        void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
			// Position 5 is the sixth row added in OnCreate, the participant count; if rows are
			// added or reordered there, this index must change to match.
			if(e.Position==5)
			{
			blConferenceLog.AskToShowConferenceParticipantLog();
			}
        }
	}
}
