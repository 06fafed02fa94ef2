/*
 * Lists the participants of one conference, filters them as the search text changes, and opens a
 * detail screen for a tapped participant. The BlConferenceLog arrives through the
 * SharedObjects.ConferenceLog slot, which OnCreate clears before registering this view with it.
 * The adapter reads Participants from this activity on every redraw, so whoever replaces that list
 * must then call ReloadView. A tap records SelecedParticipant before asking the business layer for
 * details, which comes back through ShowParticipantLogDetialView to hand the same object to the
 * next activity.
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
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	[Activity(Label = "ConferenceParticipantLog",ConfigurationChanges=ConfigChanges.Orientation|ConfigChanges.ScreenSize)]			
	public class ConferenceParticipantLog : Activity,IViewConferenceParticipantLog
	{
		TextView txtSearch;
		ListView listviewParticipant;
		ConferenceParticipantLogAdapter conferenceParticipantLogAdapter;
		BlConferenceLog blConferenceLog;
		
		public List<ParticipantCdr>Participants{get;set;}

		public ParticipantCdr SelecedParticipant{get;set;}
		public string SearchText 
		{ 
			// SearchText goes straight to the text box, so it only works once OnCreate has found
			// the box.
			get { return txtSearch.Text; } 
			set { txtSearch.Text = value; }
		}
		/// <summary>
		/// This method show Log detail view
		/// </summary>
		/// <param name="blConferenceLog">Bl conference log</param>
		public void ShowParticipantLogDetialView(BlConferenceLog blConferenceLog)
		{
			SharedObjects.ConferenceLog=blConferenceLog;
			Intent intent=new Intent(this,typeof(ConferenceParticipantLogDetail));
			StartActivity(intent);
		}
		
		/// <summary>
		/// Reloads the participant log view.
		/// </summary>
		public void ReloadView()
		{
			conferenceParticipantLogAdapter.NotifyDataSetChanged();
		}
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ConferenceParticipantLog);
			blConferenceLog=(BlConferenceLog)SharedObjects.ConferenceLog;
			SharedObjects.ConferenceLog=null;
			new CustomActionBar(this,Resource.String.ParticipantLog);
			listviewParticipant = FindViewById<ListView>(Resource.Id.listviewParticipant);
			listviewParticipant.ItemClick+=new EventHandler<AdapterView.ItemClickEventArgs>(ListviewParticipant_ItemClick);
			txtSearch = FindViewById<EditText>(Resource.Id.txtSearch);
			// Each keystroke, and also any assignment to SearchText, raises TextChanged and asks
			// the business layer to filter again.
			txtSearch.TextChanged+=(c,e)=>blConferenceLog.AskToFilterParticipantsLogs();
			blConferenceLog.AddConferenceParticipantLogView(this);
			conferenceParticipantLogAdapter=new ConferenceParticipantLogAdapter(this);
			listviewParticipant.Adapter=conferenceParticipantLogAdapter;
		}

		private void ListviewParticipant_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The tapped position indexes Participants directly, which is valid because the
			// adapter draws from that same list.
			SelecedParticipant=Participants[e.Position];
			blConferenceLog.AskToShowParticipantLogDetail();
		}
	}
}
