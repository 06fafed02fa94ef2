/*
 * Binds a list of conference call records to an Android list view, one row per record showing its
 * name and its start time formatted by the shared Utility helper. The adapter keeps the caller's
 * list reference rather than a copy, so Count, the indexer and GetView all read that same list. If
 * the caller changes the list, NotifyDataSetChanged is needed before the view reflects it.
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
public class ConferenceLogAdpter:BaseAdapter<ConferenceCdr>
{
	List<ConferenceCdr> ConferenceLog;
	Activity context;	
		
		//Constructor of this class
		public ConferenceLogAdpter(Activity context,List<ConferenceCdr> ConferenceLog)
	
		{
	        this.context = context;
	        this.ConferenceLog=ConferenceLog;
			
		}
		/// <summary>
		/// The row id is simply the position, so ids do not stay with a record if the list is
		/// reordered.
		/// </summary>
		public override long GetItemId(int position)
		{
	        return position;
		}
		
		public override int Count
		{

		        get
		        {
		            return ConferenceLog.Count;
		        }
		}
		
		public override  ConferenceCdr this[int position]
		{
		        get
		        {
		            return ConferenceLog[position];
		        }
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ConferenceCdr item = ConferenceLog[position];
			View view = convertView;
			// A recycled row still carries the previous record's text, so both branches refill
			// name and start time and reapply the normal font; the only difference is that the
			// conference_log layout is inflated when nothing is recycled.
			if (view == null)//no view to re-use , create new 
			{
				
				view = context.LayoutInflater.Inflate(Resource.Layout.conference_log,null);
				view.FindViewById<TextView>(Resource.Id.name).Text = item.Name;
				view.FindViewById<TextView>(Resource.Id.starttime).Text=Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetFormatedDateTime(item.StartTime);
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.name));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.starttime));
				
				
			}
			
			else
			{ 
				
				view.FindViewById<TextView>(Resource.Id.name).Text = item.Name;
				view.FindViewById<TextView>(Resource.Id.starttime).Text=Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetFormatedDateTime(item.StartTime);
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.name));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.starttime));
				
				
			}
		return view;
	}
	
}
}
