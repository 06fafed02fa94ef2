/*
 * Lets the user pick device contacts for a group, acting as the address-book view of
 * BlUserContactsGroups. The business layer object arrives through SharedObjects.AddEditGroup and
 * is cleared from there at once. The address book loads behind a StatusDialog, and then a filter
 * request fills the list through RefershData. Tapping a row flips that contact's selection through
 * the business layer, and closing the screen detaches the view with CloseIViewAddressBook.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Java.Util;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	/// <summary>
	/// Rotation and screen size changes do not recreate the activity, so the loaded list and the
	/// handed-over business layer object survive them.
	/// </summary>
	[Activity(Label = "GroupDetailAdressBook", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]			
	public class GroupDetailAdressBook : Activity , IViewAddresBook
	{
		#region Private fileds
		private UserDetailAdressBookAdapter adressBookAdpter;
		private List<ConferenceParticipant> contact;
		private ListView contactListView;
		private EditText search;
		private TextView warrningMsg;
		/// <summary>
		/// Maps a DialOutNumber to whether that contact is selected; every listed number needs an
		/// entry, or a row tap throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string,bool> numberStatus; 
		private BlUserContactsGroups bl;
		#endregion
		
		#region public properties
		public Dictionary<string, bool> NumberStatus {
			get {
				return numberStatus;
			}
			set {
				numberStatus = value;
			}
		}
		#endregion
		
		#region IViewAddresbook Interface implementation
		
		public void RefershData(List<ConferenceParticipant> filteredContects)
		{
			this.contact = filteredContects;
			// A new adapter is built for every filter result instead of updating the old one.
			this.adressBookAdpter=new UserDetailAdressBookAdapter(this,this.contact,NumberStatus,bl);
			this.contactListView.Adapter=this.adressBookAdpter;
			
			if (contact.Count>0)
			{
				this.warrningMsg.Text= GetString(Resource.String.emptyString);
			}
			else
			{
				this.warrningMsg.Text= GetString(Resource.String.noLocalContactFound);
			}
		}
		
		#endregion
		
		
		
		protected override void OnCreate(Bundle bundle)
		{
			
			base.OnCreate(bundle);
			SetContentView (Resource.Layout.Device_Contacts_List_small);
			CustomActionBar customActionBar = new CustomActionBar(this, Resource.String.addressBook, Resource.Drawable.toplogo, BackButtonClickEvent,0);
			
			this.contactListView = FindViewById<ListView>(Resource.Id.contactList);
			this.search= FindViewById<EditText> (Resource.Id.txtSearch);
			this.warrningMsg= FindViewById<TextView> (Resource.Id.lblWarning);
			SetCustomFont ();
			this.contactListView.RequestFocus();
			this.contactListView.ItemClick += OnListItemClick;
			bl = (BlUserContactsGroups)SharedObjects.AddEditGroup;
			// The slot is cleared straight after reading, and if the activity starts without an
			// object it closes at once.
			SharedObjects.AddEditGroup = null;
			if (bl == null)
			{
				Finish();
				return;
			}
			bl.AddIViewAddressBook (this);
			
			StatusDialog statusDialog = new StatusDialog(this,
			                                             () => {bl.LoadAddressBook();},
			                                             (networkError, errorMessage) =>
			                                             {
				// errorMessage is a string resource id, and any positive value means the load
				// failed.
				if (errorMessage > 0)
				{
					Alert.ShowError(this, this.GetString(errorMessage));
				}
				else
				{
					this.bl.AfterLoadAddressBook();
					// An empty filter text asks for the full list.
					this.bl.AskToFilter(string.Empty); 
				}
				                                             }, this.GetString(Resource.String.loading));
			statusDialog.Start();
			
			// Find Matches With Text Change 
			search.TextChanged += (c, e) => this.bl.AskToFilter(this.search.Text); ;
		}

		private void BackButtonClickEvent()
		{
			bl.CloseIViewAddressBook ();
			Finish();
		}
		
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Sends the inverse of the stored status; for example, a number mapped to false is
			// passed true. The rows are then redrawn, and this method does not write numberStatus
			// itself.
			this.bl.AddContects (contact[e.Position].DialOutNumber, !this.numberStatus [contact [e.Position].DialOutNumber]);			
			this.adressBookAdpter.NotifyDataSetChanged();
		}
		
		
		
		public override void OnBackPressed ()
		{
			base.OnBackPressed ();
			this.bl.CloseIViewAddressBook ();
			Finish ();
		}
		
		// -------------  Suspend and Solve Problems, whe Process bar error comes ---------------  
		protected override void OnResume ()
		{
			base.OnResume();
			// The process bar resumes only when isPause is already false here and a resume is
			// pending; isPause is cleared afterwards either way.
			if (!SharedObjects.isPause && SharedObjects.isResumeRequired) {
				SharedObjects.isResumeRequired=false;
				StatusDialog.ResumeProcessBar();
			}
			SharedObjects.isPause=false;
		}
		protected override void OnPause ()
		{
			base.OnPause ();
			SharedObjects.isPause = true;
		}
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			SharedObjects.isPause = false;
		}
		private void SetCustomFont()
		{
			CustomisePropertyOfControl.SetCustomiseNormalFont (this.search);
			CustomisePropertyOfControl.SetCustomiseNormalFont (this.warrningMsg);
		}
	}
}
