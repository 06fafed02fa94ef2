/*
 * Feeds extension detail rows to a ListView. GetView inflates DirectoryDetailCustomView when no
 * recycled view is given, then sets the heading, subheading, arrow image and fonts on every call.
 */
using System.Collections.Generic;
using Android.App;
using Android.Widget;

using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Views;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Detail rows for an extension, each with an optional arrow image taken from imageId.
    /// </summary>
    public class PbxDirectoryDetailsAdapter:BaseAdapter<DetailConferenceList>
    {
         /// <summary>
         /// The list is held as passed in, so Count and the indexer read the caller's list
         /// directly.
         /// </summary>
         private  List<DetailConferenceList> pbxDirectoryDetailList;
        /// <summary>
        /// The activity is used only for its LayoutInflater.
        /// </summary>
        private Activity context;

        public PbxDirectoryDetailsAdapter(List<DetailConferenceList> pbxDirectoryDetailList, Activity context)
        {
            this.pbxDirectoryDetailList = pbxDirectoryDetailList;
            this.context = context;
        }

        #region implementation of IBaseAdapter
      
        public override int Count
        {
            get { return pbxDirectoryDetailList.Count; }
        }
        public override DetailConferenceList this[int position]
        {
            get { return pbxDirectoryDetailList[position]; }
        }
           
        /// <summary>
        /// The id is just the position, which matches how PbxDirectoryDetails picks out its inward
        /// numbers row by position.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = pbxDirectoryDetailList[position];
            var view = convertView;
            // A recycled view is reused as is, and every field below is overwritten, so no value
            // from a previous row remains.
            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.DirectoryDetailCustomView, null);
         
            view.FindViewById<TextView>(Resource.Id.txtHeading).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.txtSubHeading).Text = item.subHeading;
            // The image is always set, so recycled rows do not keep a stale arrow.
            view.FindViewById<ImageView>(Resource.Id.imgArrow).SetImageResource(item.imageId);

            // Fonts are applied on each call, recycled views included.
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtHeading));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtSubHeading));
 
            return view;
        }
    }
}
