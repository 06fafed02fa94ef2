/*
 * Binds heading and value pairs to detail rows that have an optional image on the left. Each bind
 * inflates a row only when there is no recycled one, sets both texts and their font, and then sets
 * or clears the image.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Util;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class DetailConferenceAdapter : BaseAdapter<DetailConferenceList>
    {
        private List<DetailConferenceList> list;

        private Activity context;

        /// <summary>
        /// Keeps the caller's list as given; rows read it on each bind.
        /// </summary>
        public DetailConferenceAdapter(Activity context, List<DetailConferenceList> list)
        {
            this.list = list;
            this.context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override DetailConferenceList this[int position]
        {
            get
            {
                return list[position];
            }
        }

        public override int Count
        {
            get
            {
                return list.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = list[position];
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.CoferenceDetailList, null);
            }

            view.FindViewById<TextView>(Resource.Id.lblConferernceHeading).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.lblConfernceDetail).Text = item.subHeading;
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.lblConferernceHeading));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.lblConfernceDetail));
            // A positive image id sets that image. Any other value, including a negative one, is
            // written back to the item as 0 and set as the resource, which leaves the view with no
            // image, so a recycled row does not keep the last row's icon.
            if (item.imageId > 0)
                view.FindViewById<ImageView>(Resource.Id.lstImageLeft).SetImageResource(item.imageId);
            else
            {
                item.imageId = 0;
                view.FindViewById<ImageView>(Resource.Id.lstImageLeft).SetImageResource(item.imageId);
            }
            return view;
        }
    }
}
