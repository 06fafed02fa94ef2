/*
 * Binds conference recording records to rows showing the conference name, the start time and a
 * play or stop icon. The icon depends on whether the recording's Id is in DownloadingList. The
 * adapter keeps that list by reference, so its owner can add or remove ids and the icons follow
 * the next time the rows are drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class ConferenceRecordingLogAdapter : BaseAdapter<ConferenceRecordingCdr>
    {
        /// <summary>
        /// Public so the owner can reach the records the rows are drawn from.
        /// </summary>
        public List<ConferenceRecordingCdr> RecordingLog;
        Activity context;
        /// <summary>
        /// Ids of the recordings currently downloading; the list is read on every bind and never
        /// changed here.
        /// </summary>
        List<string> DownloadingList;

        public ConferenceRecordingLogAdapter(Activity context, List<ConferenceRecordingCdr> RecordingLog, List<string> DownloadingList)
        {
            this.context = context;
            this.RecordingLog = RecordingLog;
            this.DownloadingList = DownloadingList;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return RecordingLog.Count; }
        }

        public override ConferenceRecordingCdr this[int position]
        {
            get { return RecordingLog[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ConferenceRecordingCdr recording = RecordingLog[position];

            View view = convertView;

            // A new layout is inflated only when no recycled row is offered, and every field, the
            // icon included, is reset below so nothing carries over from the row's previous item.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ConfRecordingLogRow, null);
            }

            view.FindViewById<TextView>(Resource.Id.confrecording_row_1_name).Text = recording.ConferenceName;
            view.FindViewById<TextView>(Resource.Id.confrecording_row_1_duration).Text = Utility.GetFormatedDateTime(recording.StartTime);
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.confrecording_row_1_name));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.confrecording_row_1_duration));

            // A linear search by Id on each bind: if the id is in the list the row shows the stop
            // icon, otherwise it shows the play icon.
            if (DownloadingList.Contains(recording.Id))
            {
                view.FindViewById<ImageView>(Resource.Id.confrecording_row_image).SetImageResource(Resource.Drawable.icon_stop);
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.confrecording_row_image).SetImageResource(Resource.Drawable.icon_play);
            }

            return view;
        }
    }
}
