/*
 * Shows each ConferenceContactGroup as a row with its name, its member count and a fixed group
 * icon, recycling row views when Android supplies one.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	public class GroupDashboardAdapter : BaseAdapter<ConferenceContactGroup> {
		private List<ConferenceContactGroup> list;
		private Activity context;
		public GroupDashboardAdapter(Activity context, List<ConferenceContactGroup> list)
		{
			this.list = list;
			this.context = context;
		}

		public override long GetItemId(int position)
		{
			return position;
		}
		public override ConferenceContactGroup this[int position]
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
			
			// Only the layout is created here; the text, font and icon are set below for new and
			// recycled rows alike.
			if (view == null) // no view to re-use, create new
			{
				view = context.LayoutInflater.Inflate(Resource.Layout.user_group_list_item_xlarge,null);
			}
			// Shows the name followed by the member count; for example, a group Sales with 3
			// contacts reads "Sales (3)". Contacts must not be null here.
			view.FindViewById<TextView>(Resource.Id.groupName).Text=item.Name+" ("+item.Contacts.Count.ToString()+")";
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.groupName));
			view.FindViewById<ImageView>(Resource.Id.groupImage).SetImageResource(Resource.Drawable.group_icon);
			return view;
		}
	}
}
