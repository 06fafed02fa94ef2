/*
 * Shows a plain list of inward access number strings, one per row, reusing row views when the list
 * supplies them.
 */
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Views;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class PbxInwardAccessNumberAdapter:BaseAdapter<string>
    {
        private List<string> numbers;
        private Activity context;

        /// <summary>
        /// Unlike the other adapters here, the list comes before the activity in the parameter
        /// order.
        /// </summary>
        public PbxInwardAccessNumberAdapter(List<string> numbers, Activity context)
        {
            this.numbers = numbers;
            this.context = context;
        }

        #region implementation of IBaseAdapter    

        public override int Count
        {
            get { return numbers.Count; }
        }

        public override string this[int position]
        {
            get { return numbers[position]; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.InwardAccessNumberCustomView, null);
            // The row text is the string itself, with no formatting, and the normal font is
            // applied on each call.
            view.FindViewById<TextView>(Resource.Id.txtInwardAccessNumber).Text = numbers[position];

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtInwardAccessNumber));
            
            return view;
        }
    }
}
