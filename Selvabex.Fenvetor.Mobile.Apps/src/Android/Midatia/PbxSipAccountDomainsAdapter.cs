/*
 * List adapter that shows each account domain string in a single text row. A row is inflated only
 * when no recycled view is supplied. Every bind sets the text and applies the app's normal font.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	class PbxSipAccountDomainsAdapter: BaseAdapter<string>
	{
		/// <summary>
		/// Kept by reference, so changes to the list show after NotifyDataSetChanged.
		/// </summary>
		List<string> accountDomains;
		Activity context;
				
        public PbxSipAccountDomainsAdapter( Activity context, List<string> accountDomains)
        {
            this.context = context;
            this.accountDomains = accountDomains;
        }
				
		public override long GetItemId(int position)
        {
            return position;
        }
		
		
		 public override int Count
        {
            get{ return accountDomains.Count; }
        }
				
		 public override string this[int position]
        {
            get{ return accountDomains[position]; }
        }
		
		public override View GetView (int position, View convertView, ViewGroup parent)
        {
            var view = convertView;

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.simpleTextLayoutPbxNumberlist, null);
            }
			
			// The layout is expected to hold a TextView with id text1; FindViewById returns null
			// if it is missing, and the next line would then throw.
			var text1 = view.FindViewById<TextView>(Resource.Id.text1);
		    text1.Text = accountDomains[position];
			CustomisePropertyOfControl.SetCustomiseNormalFont (text1);
			
			return view;
		}
	}
}
