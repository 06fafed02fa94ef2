/*
 * Renders heading and subheading pairs as list rows. A row layout is inflated only when no
 * reusable view is supplied, and the normal font is applied to both text fields on each call.
 */
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class PbxAcdQueqeDetailAdapter : BaseAdapter<DetailConferenceList>
    {
         /// <summary>
         /// The caller's list is kept by reference, so Count, the indexer and GetView all read that
         /// same list.
         /// </summary>
         private  List<DetailConferenceList> list;
        private Activity context;

        public PbxAcdQueqeDetailAdapter(Activity context,List<DetailConferenceList> list)
        {
            this.list = list;
            this.context = context;
        }

        #region implementation of IBaseAdapter
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return list.Count; }
        }
        public override DetailConferenceList this[int position]
        {
            get { return list[position]; }
        }
        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = list[position];
            var view = convertView;
            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.ExtensionAndAcdDetailsCustomView, null);

            // Both texts are overwritten on every call, so a reused row shows only the current
            // item.
            view.FindViewById<TextView>(Resource.Id.txtHeading).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.txtSubHeading).Text = item.subHeading;

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtHeading));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtSubHeading));

            return view;
        }
    }
}
