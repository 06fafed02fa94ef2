/*
 * Supplies a fixed grid of three dashboard entries, each pairing a localized label with a
 * drawable: dial pad, conference and timer. Each row is drawn from the shared dashboard layout
 * with its image, its text and the normal custom font.
 */
using System.Collections.Generic;
using Android.Util;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.Res;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    class ParticipantDashbordAdapter : BaseAdapter
    {
        Activity context;
        /// <summary>
        /// Built once in the constructor, so Count is always three and positions 0 to 2 map to the
        /// entries in the order listed.
        /// </summary>
        private List<Dashboard> ParticipantDashboardResources;

        public ParticipantDashbordAdapter(Activity context)
        {
            this.context = context;

            // Labels are read through the activity when the adapter is constructed, so they use
            // the language that is active at that time.
            ParticipantDashboardResources = new List<Dashboard>
                { 
                    new Dashboard {ImageResourceDisplayName = context.GetString(Resource.String.ParticipantDashboardDialPad) , ImageResourceId = Resource.Drawable.DialPad},
                    new Dashboard {ImageResourceDisplayName = context.GetString(Resource.String.ParticipantDashboardBroadSoftConference) , ImageResourceId = Resource.Drawable.Connect},
                    new Dashboard {ImageResourceDisplayName = context.GetString(Resource.String.ParticipantDashboardConferenceTimer) , ImageResourceId = Resource.Drawable.StopWatch},
                };
        }

        #region override maethod of count property

        public override int Count
        {
            get
            {
                return ParticipantDashboardResources.Count;
            }
        }

        #endregion

        #region method of GetItem
        /// <summary>
        /// Returns no item object, so callers have to work from the position or the item id.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        #endregion

        #region method GetItemId
        /// <summary>
        /// The item id is the position itself, for example 2 for the timer entry.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        #endregion

        #region method GetView method creats each row of list view
        /// <summary>
        /// return  each row of list view
        /// </summary>
        /// <param name="position"></param>
        /// <param name="convertView"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var dashboardResource = ParticipantDashboardResources[position];
            View view = convertView;
            // A recycled row keeps its layout, so only the image and the text are reset below.
            if (view == null) // no view to re-use, create new
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.OurDashboardAdapterView, null);
            }
            // Image and text are set on every call, so a recycled row never keeps the content of
            // the entry it showed before.
            view.FindViewById<ImageView>(Resource.Id.imgDashboadImage).SetImageResource(dashboardResource.ImageResourceId);
            view.FindViewById<TextView>(Resource.Id.txtDashboadName).Text = dashboardResource.ImageResourceDisplayName;

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtDashboadName));
            return view;
        }
        #endregion
    }
}
