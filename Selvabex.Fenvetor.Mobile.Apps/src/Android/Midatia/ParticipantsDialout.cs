/*
 * Shows the participants added to a dial-out. Typing in the search box asks the Dialout business
 * layer to filter them, and tapping a row toggles that participant. The dial-out button runs the
 * call behind a StatusDialog. The list data and its adapter are read from the Dialout object, not
 * owned here.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using System;
using Android.Text;



namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	public class ParticipantsDialout : Fragment
	{
		private Dialout dialout = null;
		public ListView contactListView;
		private EditText search;
		public TextView warrningMsg;
		private Button btnDialout;
		
		public ParticipantsDialout()
		{
		}

		/// <summary>
		/// The fragment holds no state of its own; the list, its adapter and the business layer all
		/// live on the Dialout passed in, or on the activity when the fragment is rebuilt.
		/// </summary>
		public ParticipantsDialout(Dialout dialout)
		{
			this.dialout = dialout;
		}


		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{ 
			// When Android rebuilds the fragment through the parameterless constructor, the
			// hosting activity is taken as the Dialout. It must be one, or the calls below fail on
			// null.
			if (dialout == null)
			{
				dialout = Activity as Dialout;
			}
			View rootView = inflater.Inflate (Resource.Layout.participants_to_dialout_xlarge, null);
			contactListView = rootView.FindViewById<ListView>(Resource.Id.contactList);
			search = rootView.FindViewById<EditText>(Resource.Id.txtSearch);
			warrningMsg = rootView.FindViewById<TextView>(Resource.Id.lblWarning);

			btnDialout= rootView.FindViewById<Button>(Resource.Id.btnDialOut);
			
			SetCustomFont ();

			// Find Matches With Text Change 
			dialout.dialoutBl.AskToFilterAddedContact(this.search.Text); 
			this.search.TextChanged += (c, e) => dialout.dialoutBl.AskToFilterAddedContact(this.search.Text); 
			this.contactListView.ItemClick += ContactListView_ItemClick;
			this.btnDialout.Click += BtnDialout_Click;
			
			return rootView;
		}
		private void BtnDialout_Click(object sender, EventArgs e)
		{
			StatusDialog statusDialog = new StatusDialog(this.Activity,
			                                             () => dialout.dialoutBl.AskToDialoutConferenceParticipant(),
			                                             (networkError, errorMessage) =>
			                                             {
				// A positive errorMessage is a string resource id for the failure; otherwise
				// AfterDialout completes the work.
				if (errorMessage > 0)
				{
					Alert.ShowError(this.Activity, this.GetString(errorMessage));
				}
				else
				{
					dialout.dialoutBl.AfterDialout();
				}
				                                             }, this.GetString(Resource.String.loading));
			statusDialog.Start();
		}

		private void ContactListView_ItemClick (object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			ContactAndGroupDialoutDetail contactDetail = this.dialout.contactAndGroupDialoutDetailsForAddedParticipant [e.Position];
			// Both the business layer and the row item get the inverse of the old state; for
			// example, an unselected row is passed true and then marked selected. The adapter is
			// then told to redraw.
			this.dialout.SelectAddedParticipant(contactDetail.OtherInfo, !contactDetail.IsSelected);
			this.dialout.contactAndGroupDialoutDetailsForAddedParticipant [e.Position].IsSelected = !contactDetail.IsSelected;

			this.dialout.dialOutAdapterForAddedParticipant.NotifyDataSetChanged();
		}
		private void SetCustomFont()
		{
			CustomisePropertyOfControl.SetCustomiseNormalFont (this.search);
			CustomisePropertyOfControl.SetCustomiseNormalFont (this.warrningMsg);
			CustomisePropertyOfControl.SetCustomiseNormalFont (this.btnDialout);
		}
	}
}
