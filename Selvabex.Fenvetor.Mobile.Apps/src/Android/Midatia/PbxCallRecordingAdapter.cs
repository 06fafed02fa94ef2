/*
 * Renders call recording records as list rows with the phone number, formatted start time and an
 * icon. The icon depends on whether the record's Id appears in the DownloadingList passed in by
 * the owner. Listed ids get the green play icon and all others get the download icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.Widget;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class PbxCallRecordingAdapter:BaseAdapter<PbxCallRecordingCdr>
    {
        private List<PbxCallRecordingCdr> pbxCallRecordingCdr;
        private Activity context;
        /// <summary>
        /// Held by reference, so ids the owner adds to this list change the icon the next time a
        /// row is drawn.
        /// </summary>
        private List<string> DownloadingList;

        public PbxCallRecordingAdapter(Activity context, List<PbxCallRecordingCdr> pbxCallRecordingCdr, List<string> DownloadingList)
        {
            this.pbxCallRecordingCdr = pbxCallRecordingCdr;
            this.context = context;
            this.DownloadingList = DownloadingList;
        }

        #region implementation of IBaseAdapter
        public override PbxCallRecordingCdr this[int position]
        {
            get { return pbxCallRecordingCdr[position]; }
        }
        /// <summary>
        /// The row id is the position, not the record's Id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return pbxCallRecordingCdr.Count; }
        }
        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = pbxCallRecordingCdr[position];
            var view = convertView;
            if (view == null) // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.RecordingLogCustomView, null);

            view.FindViewById<TextView>(Resource.Id.txtPhone).Text = item.Phone;
            view.FindViewById<TextView>(Resource.Id.txtTime).Text = Utility.GetFormatedDateTime(item.StartTime);

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtPhone));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtTime));

            // Both branches set the image, so a reused row always reflects the current record.
            // Contains scans the list once for each row drawn.
            if (DownloadingList.Contains (item.Id))
            {
                view.FindViewById<ImageView>(Resource.Id.imgRecordingIcon).SetImageResource(Resource.Drawable.playGreen);            
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.imgRecordingIcon).SetImageResource(Resource.Drawable.download);
            }

            return view;
        }
    }
}
