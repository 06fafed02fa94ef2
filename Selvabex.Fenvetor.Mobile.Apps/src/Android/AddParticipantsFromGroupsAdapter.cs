/*
 * Lists contact groups as checkboxes labelled with the name and contact count, and keeps the
 * caller's selectedList in line with what the user ticks. A box is drawn checked when its group is
 * already in selectedList. A tap adds the group when the box ends up checked and removes it when
 * the box ends up unchecked. Because that list is shared, the caller reads the selection straight
 * from it.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	using global::Android.App;
	using global::Android.Content;
	using global::Android.OS;
	using global::Android.Views;
	using global::Android.Widget;
	using global::Android.Graphics;
	using System;
	using System.Collections.Generic;
	using Java.Lang;
	using Java.Util;
	using Selvabex.Fenvetor.PublicApi.Contracts.v11;
	using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;
	
	public class AddParticipantsFromGroupsAdapter : BaseAdapter <ConferenceContactGroup>
	{
		List <ConferenceContactGroup> list;
		List <ConferenceContactGroup> selectedList;
		Activity context;	
		   public AddParticipantsFromGroupsAdapter(Activity context ,List <ConferenceContactGroup> list, List <ConferenceContactGroup>selectedList)
		
		{
	        this.list = list; 
			this.context=context;
			this.selectedList = selectedList;
			
		}
		public override long GetItemId (int position)
		{
	        return position;
		}
		
		public override ConferenceContactGroup this [int position]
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
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ConferenceContactGroup item = list[position];
			View view = convertView;
			if (view == null) {
				//no view to re-use, create new 
				view = context.LayoutInflater.Inflate(Resource.Layout.AddParticipants_Group_Item,null);
				view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement).Text = item.Name +	" (" + item.Contacts.Count.ToString () + ")";
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement));
				view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement).Tag = position;
				// Checked is derived from membership on every draw, so selectedList is the only
				// record of the choice.
				view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement).Checked = selectedList.Contains (item) ? true : false;
				// Attached once per inflated row; Tag gives the position the row currently shows,
				// and the captured view is the same row, so reading its checkbox gives the state
				// after the tap.
				view.FindViewById<CheckBox>(Resource.Id.listTvGroupElement).Click+=(sender,e)=>
				{
					int position2=(int)(sender as CheckBox).Tag;
					if(view.FindViewById<CheckBox>(Resource.Id.listTvGroupElement).Checked==true)
					{
					selectedList.Add(list[position2]);
					}
					else
					{
					// List.Remove drops only the first matching entry and does nothing if the
					// group is absent.
					selectedList.Remove(list[position2]);
					}
				};

										
			}
			
			else {
				view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement).Text = item.Name +	" (" + item.Contacts.Count.ToString () + ")";
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement));
				// Tag is reset for reused rows so the handler added at inflation targets the new
				// group.
				view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement).Tag = position;
				view.FindViewById<CheckBox> (Resource.Id.listTvGroupElement).Checked = selectedList.Contains (item) ? true : false;
			}
			return view;
		}


						
	}
	 
	
}
