/*
 * Feeds a list view with calendar events, one row per event. Each row shows the conference name
 * and its formatted start time. The adapter keeps the caller's list and activity; Count and the
 * indexer read that list directly.
 */
using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Android.TypeFace;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Android.Dialog;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class OtherUpcomingEventListAdapter : BaseAdapter<CalendarEvent>
    {
        List<CalendarEvent> list;
        Activity context;

        public OtherUpcomingEventListAdapter(Activity context, List<CalendarEvent> list)
        {
            this.context = context;
            this.list = list;
        }

        /// <summary>
        /// The row position serves as the id, so ids are not stable if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override CalendarEvent this[int position]
        {
            get { return list[position]; }
        }

        public override int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// A recycled row is reused when the list view supplies one, and a new one is inflated only
        /// when it does not. Both text views are set again on every call, so a reused row never
        /// keeps the previous event's text.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            CalendarEvent item = list[position];
            View view = convertView;

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.OtherUpcomingMeetList, null);
            }

            TextView metName = view.FindViewById<TextView>(Resource.Id.txtOtherMetName);
            metName.Text = item.ConferenceName;
            CustomisePropertyOfControl.SetCustomiseNormalFont(metName);

            TextView metDateTime = view.FindViewById<TextView>(Resource.Id.txtOtherMetDateTime);
            // The start time is formatted by the shared Utility helper, so every platform shows
            // the same format.
            metDateTime.Text = global::Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetFormatedDateTime(item.StartTime);
            CustomisePropertyOfControl.SetCustomiseNormalFont(metDateTime);

            return view;
        }
    }
}
