/*
 * List adapter for detail rows, each showing a heading, a subheading and an image taken from the
 * item's imageId. A row view is inflated only when the list has no recycled view to offer. Every
 * field is rewritten on each bind, so a reused row never keeps text or an image from its previous
 * item.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class PbxSipAccountDetailAdapter : BaseAdapter<DetailConferenceList>
    {

        /// <summary>
        /// Held by reference, and Count reads it each time, so the caller can change the list and
        /// then call NotifyDataSetChanged.
        /// </summary>
        List<DetailConferenceList> sipAccountDetailsList;
        Activity context;

        public PbxSipAccountDetailAdapter(List<DetailConferenceList> sipAccountDetailsList, Activity context)
        {
            this.sipAccountDetailsList = sipAccountDetailsList;
            this.context = context;
        }

        public override int Count
        {
            get { return this.sipAccountDetailsList.Count; }
        }

        public override DetailConferenceList this[int position]
        {
            get { return this.sipAccountDetailsList[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            DetailConferenceList r = this.sipAccountDetailsList[position];
            View view = convertView;
           
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.simpleTextLayoutlist, null);
            } 

            view.FindViewById<TextView>(Resource.Id.Heading).Text = r.Heading;
            view.FindViewById<TextView>(Resource.Id.subHeading).Text = r.subHeading;
            // imageId is passed straight to SetImageResource, so it must be a valid drawable
            // resource id.
            view.FindViewById<ImageView>(Resource.Id.imageArow).SetImageResource(r.imageId);
		
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.Heading));
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.subHeading));
			
            return view;
        }

    }
}
