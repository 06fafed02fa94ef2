/*
 * Shows one contact group, its name and member list, and opens the edit screen on request. Its
 * BlUserContactsGroups comes from SharedObjects.EditScheduleBl, or from a static copy when the
 * activity is created again, and this activity registers itself as its group-detail view. The Edit
 * button asks the business layer to show the editor. On each resume the list is rebuilt from
 * UserGroup so that edits appear, unless SharedObjects.deleteGroup is set, in which case the
 * screen closes.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	[Activity (Label = "GroupDetails")]			
	public class GroupDetails : Activity, IViewUserConferenceGroupDetail
	{		
		#region Private fields 
		private TextView groupName;
		private ListView groupDetailsListView;		
		private ConferenceContactGroup userGroup;
		private GroupDetailsAdapter groupDetailsAdapter;
		private BlUserContactsGroups blUserContactsGroups;
		/// <summary>
		/// Static, so a recreated activity can still find the business layer after the shared slot
		/// was cleared; it is reset only when the activity finishes.
		/// </summary>
		private static BlUserContactsGroups retainedBl;
		#endregion
		
		#region Public Properties
		public ConferenceContactGroup UserGroup {
			get {
				return userGroup;
			}
			set {
				userGroup = value;
			}
		}
		#endregion
		
		#region IViewConferenceGroupDetail Interface Implementation
		
		public void ShowEditGroup(BlUserContactsGroups blUserContactsGroups)
		{
			// The business layer travels through SharedObjects.AddEditGroup rather than the
			// intent, and the intent only carries SaveGroup set to false.
			SharedObjects.AddEditGroup = blUserContactsGroups;
			
			var groupDetailsAddEdit = new Intent (this, typeof(GroupDetailsAddEdit));
			groupDetailsAddEdit.PutExtra ("SaveGroup",false);
			this.StartActivity (groupDetailsAddEdit);
		}
		
		#endregion
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);	
			SetContentView (Resource.Layout.GroupDetails_small);			
			// Set Action Bar
			CustomActionBar customActionBar = new CustomActionBar(this,Resource.String.groupDetails,Resource.Drawable.toplogo,null,Resource.String.edit,this.EditButtonClickEvent);
			// Find Controls of view
			groupDetailsListView=FindViewById <ListView>(Resource.Id.groupDetailsList);			
			groupName=FindViewById <TextView>(Resource.Id.groupName);
			// Set Font style
			SetCustomFont ();

			// Business Layer Object
			blUserContactsGroups=(BlUserContactsGroups)SharedObjects.EditScheduleBl ?? retainedBl;
			// Remembers whichever object was used, so the next creation still works even though
			// EditScheduleBl is cleared on the next line.
			retainedBl=blUserContactsGroups;
			SharedObjects.EditScheduleBl = null;
			// Add Model View
			blUserContactsGroups.AddUserConferenceGroupDetailView(this); 
			
			// UserGroup must already hold a group by this point, or this line throws.
			groupName.Text=userGroup.Name;
			if (userGroup.Contacts!=null)
			{
				groupDetailsAdapter=new GroupDetailsAdapter(this,userGroup.Contacts);
				groupDetailsListView.Adapter=groupDetailsAdapter;
			}
		}
		
		private void EditButtonClickEvent()
		{
			blUserContactsGroups.AskToShowEditGroup(userGroup);
		}
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			return base.OnCreateOptionsMenu(menu);
		}	
		
		protected override void OnResume()
		{
			base.OnResume();
			
			// If Delete then go to Group Dash Board 
			if (SharedObjects.deleteGroup) {
				Finish();
				return ;
			}
			// Update Group Dash board
			UpdateGroupDashboard();			
		}
		// Update Group DashBoard
		private void UpdateGroupDashboard()
		{
			if (userGroup.Contacts!=null  ) 
			{
				groupDetailsAdapter=new GroupDetailsAdapter(this,userGroup.Contacts);
				groupDetailsListView.Adapter=groupDetailsAdapter;
				groupName.Text=userGroup.Name;
			}
		}
		protected override void OnDestroy()
		{
			// Only a finishing activity drops the retained object; one destroyed for recreation
			// keeps it.
			if (IsFinishing)
				retainedBl=null;
			base.OnDestroy();
		}
		private void SetCustomFont()
		{
			CustomisePropertyOfControl.SetCustomiseNormalFont (groupName);
		}
	}
}
