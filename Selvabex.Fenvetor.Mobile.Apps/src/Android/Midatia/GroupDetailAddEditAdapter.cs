/*
 * Lists the members of a group being edited, each ConferenceParticipant row showing the name, a
 * phone text from AppUtility.GetPhoneExentsion and a delete button. New rows get the delete
 * handler wired once, while recycled rows only have their text, fonts and button tag refreshed.
 * Pressing delete passes the participant at the button's tagged position to
 * BlUserContactsGroups.DeleteGroupContacts. The adapter does not change its own list.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	public class GroupDetailAddEditAdapter : BaseAdapter<ConferenceParticipant> {
		private List<ConferenceParticipant> list;
		private Activity context;
		private BlUserContactsGroups blUserContactsGroups;
		private ListView mListView;
		private static ConferenceParticipant deleteUser;
		private static bool deleted=false;
		List<Button> buttonList;
		public GroupDetailAddEditAdapter(Activity context, List<ConferenceParticipant> list,BlUserContactsGroups blUserContactsGroups,ListView listView)
		{
			this.list = list;
			this.context = context;
			this.blUserContactsGroups=blUserContactsGroups;
			this.mListView=listView;
			buttonList=new List<Button>();
		}

		public override long GetItemId(int position)
		{
			return position;
		}
		public override ConferenceParticipant this[int position]
		{
			get { return list[position]; }
		}
		public override int Count
		{
			get { return list.Count; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{ 
			var item = list[position];
			Button button;
			View view = convertView;
			
			if (view == null) // no view to re-use, create new
			{
				view = context.LayoutInflater.Inflate(Resource.Layout.user_group_member_info_xlarge,null);
				view.FindViewById<TextView>(Resource.Id.userName).Text=item.Name;
				view.FindViewById<TextView>(Resource.Id.mobileNumber).Text=AppUtility.GetPhoneExentsion(item);
				button=view.FindViewById<Button>(Resource.Id.deleteButton);
				// Set Font Style
				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.userName));
				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.mobileNumber));
				CustomisePropertyOfControl.SetCustomiseBoldFont (button);
				// The tag carries the row position for Delete_Click, because the same button is
				// reused for other rows when the view is recycled.
				button.Tag=position;
				button.Click+= Delete_Click;
			}
			else
			{   
				view.FindViewById<TextView>(Resource.Id.userName).Text=item.Name;
				view.FindViewById<TextView>(Resource.Id.mobileNumber).Text=AppUtility.GetPhoneExentsion(item);
				button=view.FindViewById<Button>(Resource.Id.deleteButton);

				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.userName));
				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.mobileNumber));
				CustomisePropertyOfControl.SetCustomiseBoldFont (button);
				
				// Refreshing the tag makes the handler, attached only when the view was inflated,
				// delete the participant now shown in this row. For example, a view first built
				// for row 0 and recycled for row 5 deletes list[5].
				button.Tag=position;
			}
			return view;
		}


		private void Delete_Click(object sender, EventArgs e)
		{        
			// Looks up the participant through the sender's tag rather than a captured position;
			// what follows the deletion is left to the business layer.
			blUserContactsGroups.DeleteGroupContacts(list[(int)((Button)sender).Tag]);
		}
	}
}
