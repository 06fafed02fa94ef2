/*
 * Supplies list rows for a group's participants, one row per entry in the list it is given. Each
 * row shows the name, the text from AppUtility.GetPhoneExentsion and an icon that depends on the
 * participant type. Rows passed back for reuse are filled in again rather than inflated anew.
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
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	/// <summary>
	/// Read-only adapter for a group's members showing name, number and an internal or external
	/// call icon.
	/// </summary>
	public class GroupDetailsAdapter : BaseAdapter<ConferenceParticipant> {
		private List<ConferenceParticipant> list;
		private Activity context;
		public GroupDetailsAdapter(Activity context,List<ConferenceParticipant> list)
		{
			// The list reference is stored as given, so Count and the indexer follow any later
			// changes to it.
			this.list = list;
			this.context = context;
		}

		public override long GetItemId(int position)
		{
			// The position doubles as the row id, so ids stay tied to a participant only while the
			// list order is unchanged.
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
			
			View view = convertView;
			
			if (view == null) // no view to re-use, create new
			{
				// Every field below is set on each call, so a reused row never keeps an earlier
				// participant's name, number or icon.
				view = context.LayoutInflater.Inflate(Resource.Layout.user_group_item_xlarge,null);
				
				
			}
			// Set Value
			view.FindViewById<TextView>(Resource.Id.userName).Text=item.Name;
			view.FindViewById<TextView>(Resource.Id.mobileNumber).Text=AppUtility.GetPhoneExentsion(item);
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.userName));
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.mobileNumber));	
			// Set Icon as per Type of number	
			if (item.Type==ConferenceParticipantType.Moderator)
			{
				// Only Moderator participants get the internal icon; every other type falls
				// through to the external one.
				view.FindViewById<ImageView>(Resource.Id.imgParticipantType).SetImageResource(Resource.Drawable.call_internal);
			}
			else
			{
				view.FindViewById<ImageView>(Resource.Id.imgParticipantType).SetImageResource(Resource.Drawable.call_external);
			}
			return view;
		}
	}
}
