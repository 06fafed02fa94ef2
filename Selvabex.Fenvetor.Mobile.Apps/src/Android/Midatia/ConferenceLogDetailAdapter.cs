/*
 * Adapter for the heading-and-value rows of the conference log detail screen, with an optional
 * icon on each row.
 */
using System.Collections.Generic;

using Android;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Content.Res;

using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	public class ConferenceLogDetailAdapter: BaseAdapter<DetailConferenceList>
	{
		private List<DetailConferenceList> list;
		private Activity context;

		public ConferenceLogDetailAdapter(Activity context, List<DetailConferenceList> list)
		{
            this.list = list;
			this.context = context;
		}
		
		public override long GetItemId (int position)
		{
			return position;
		}
		
		public override int Count {
			get {
				return list.Count;
			}
		}
		
		public override DetailConferenceList this [int position] {
			get {
				return list [position];
			}
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// The local name hides the list field and holds only this row's entry.
			DetailConferenceList list = this.list [position];
			View view = convertView;
			if (view == null){
				view = context.LayoutInflater.Inflate (Resource.Layout.conferencelog_detail_custom_row, null);
			}
			view.FindViewById<TextView> (Resource.Id.heading).Text = list.Heading;
			view.FindViewById<TextView> (Resource.Id.subHeading).Text = list.subHeading;
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.heading));
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.subHeading));
			// An entry with no positive image id is set to 0, and SetImageResource(0) clears the
			// image, so a recycled row that showed the arrow does not keep it. The 0 is written
			// back into the list entry itself.
			if (list.imageId > 0) {
				view.FindViewById<ImageView> (Resource.Id.img).SetImageResource (list.imageId);
			} else {
				list.imageId =  0;
				view.FindViewById<ImageView> (Resource.Id.img).SetImageResource (list.imageId);
			}
            return view;
		}
	}
}
