/*
 * Adapter that lists conference call records by name and formatted start time. It keeps the
 * caller's list itself, not a copy, and indexes it by row position, which also serves as the item
 * id.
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
	public class ConferenceLogAdpter: BaseAdapter<ConferenceCdr>
	{
		private List<ConferenceCdr> ConferenceLog;
		private Activity context;

		public ConferenceLogAdpter(Activity context, List<ConferenceCdr> ConferenceLog)
		{
            this.context = context;
			this.ConferenceLog = ConferenceLog;
		}
		
		public override long GetItemId (int position)
		{
			return position;
		}
		
		public override int Count {
			get {
				return ConferenceLog.Count;
			}
		}
		
		public override ConferenceCdr this [int position] {
			get {
				return ConferenceLog [position];
			}
		}
		
		/// <summary>
		/// A recycled view gets the same text and fonts as a newly inflated one, so a row never
		/// shows the name or time of a record it held before. The inflate step is the only
		/// difference between the two branches.
		/// </summary>
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ConferenceCdr Cdr = this.ConferenceLog [position];
			View view = convertView;
			if (view == null){
				view = context.LayoutInflater.Inflate (Resource.Layout.conferencelog_custom_row, null);
				view.FindViewById<TextView> (Resource.Id.lblName).Text = Cdr.Name;
				// Start times go through Utility.GetFormatedDateTime, the same formatter the
				// dashboard adapter uses for conference start times.
				view.FindViewById<TextView> (Resource.Id.lblStartTime).Text = Utility.GetFormatedDateTime (Cdr.StartTime);
				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblName));
				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblStartTime));
			}
			else{
                    view.FindViewById<TextView> (Resource.Id.lblName).Text = Cdr.Name;
                    view.FindViewById<TextView> (Resource.Id.lblStartTime).Text = Utility.GetFormatedDateTime (Cdr.StartTime);
				    CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblName));
				    CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblStartTime));
			}
			return view;
		}
	}
}
