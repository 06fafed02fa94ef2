/*
 * List adapter for the dial-in tab. Each row shows a number and its description, taken from the
 * same index of two parallel lists. Rows reuse the recycled convertView when one is given, and
 * both texts are set and restyled on every call.
 */
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Activity = Android.App.Activity;
using BaseAdapter = Android.Widget.BaseAdapter;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class DialinAdapter : BaseAdapter<string>
    {
        /// <summary>
        /// These are the caller's list objects, not copies. Count follows list, so
        /// numberDescription must have at least as many entries, or GetView throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        List<string> list;
        List<string> numberDescription;
        Activity context;

        public DialinAdapter(Activity context, List<string> list, List<string> numberDescription)
        {
            this.list = list;
            this.numberDescription = numberDescription;
            this.context = context;
        }

        public override long GetItemId(int position)
        {
            // Row ids are simply positions, so they are not stable across list changes.
            return position;
        }

        public override string this[int position]
        {
            get { return list[position]; }
        }

        public override int Count
        {
            get { return list.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            string item = list[position];
            string descriptionitem = numberDescription[position];
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.dialiteminfo, null);
            }
            // Both texts are reset on every call because a recycled view still shows the previous
            // row's values.
            view.FindViewById<TextView>(Resource.Id.DescriptionItems).Text = descriptionitem;
            view.FindViewById<TextView>(Resource.Id.NumberItems).Text = item;

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.DescriptionItems));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.NumberItems));
            return view;
        }
    }
}
