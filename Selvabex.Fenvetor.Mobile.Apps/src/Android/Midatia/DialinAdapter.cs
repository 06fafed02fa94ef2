/*
 * Binds dial-in numbers to list rows, showing each number with the description at the same index
 * in a second list. The adapter keeps the caller's two list objects rather than copies, so changes
 * to their contents appear after NotifyDataSetChanged. Count comes from the number list alone, so
 * the description list needs at least as many entries.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Java.Lang;

using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class DialinAdapter : BaseAdapter<string>
    {
        List<string> list;
       List<string> numberDescription;

        Activity context;

        public DialinAdapter(Activity context, List<string> list, List<string> numberDescription)
        {
            this.list = list;
            this.numberDescription = numberDescription;
            this.context = context;
        }

        /// <summary>
        /// The id is just the position, so a row's id changes whenever the list contents shift.
        /// </summary>
        public override long GetItemId(int position)
        {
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

        /// <summary>
        /// Reuses convertView when Android passes one, and sets both texts and fonts on every bind,
        /// so a recycled row never shows old values.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            
            string number = list[position];
            string Description = numberDescription[position];
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.DialinAdapter, null);
                
            view.FindViewById<TextView>(Resource.Id.txtNumber).Text = number;
            view.FindViewById<TextView>(Resource.Id.txtDescription).Text = Description;

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtNumber));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtDescription));
            
           
            return view;
        }
    }
}
