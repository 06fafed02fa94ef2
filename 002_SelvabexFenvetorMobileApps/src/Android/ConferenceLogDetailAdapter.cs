/*
 * Draws rows of a heading, a subheading and an optional icon from a caller-supplied list of
 * DetailConferenceList items, reusing recycled row views when the list view offers them.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.Res;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
public class ConferenceLogDetailAdapter:BaseAdapter<DetailConferenceList>
{
	List<DetailConferenceList> list;
	Activity context;	
		
		//Constructor of this class
		public ConferenceLogDetailAdapter(Activity context,List<DetailConferenceList> list)
	
		{
	        this.list = list; 
			this.context=context;
			
		}
		public override long GetItemId(int position)
		{
	        return position;
		}
		
		public override int Count
		{

		        get
		        {
		            return list.Count;
		        }
		}
		
		public override  DetailConferenceList this[int position]
		{
		        get
		        {
		            return list[position];
		        }
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			DetailConferenceList item = list[position];
			View view = convertView;
			if (view == null)//no view to re-use , create new 
			{
				
				view = context.LayoutInflater.Inflate(Resource.Layout.conference_detail_log,null);
			}
			// Text and fonts are set on every call, because a recycled view still shows the
			// previous item.
			view.FindViewById<TextView>(Resource.Id.name).Text = item.Heading;
			view.FindViewById<TextView>(Resource.Id.time).Text=item.subHeading;
			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.name));
			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.time));
			// Only a positive imageId names a drawable; zero or a negative value is stored back as
			// 0 and passed to SetImageResource, which leaves the ImageView empty so a recycled row
			// does not keep another row's arrow.
			if(item.imageId>0)
			{
			view.FindViewById<ImageView>(Resource.Id.img).SetImageResource(item.imageId);
			}
			else
			{
				item.imageId=0;
				view.FindViewById<ImageView>(Resource.Id.img).SetImageResource(item.imageId);
			}

		return view;
	}
	
}
}
