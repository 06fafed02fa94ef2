/*
 * Lists contact groups as checkboxes labelled with the group name and its contact count, so a
 * group of three contacts reads as its name followed by " (3)". Selection lives in the
 * selectedGroup list that the caller passes in and keeps. Each draw sets the box from membership
 * in that list, and each tap adds or removes the group there, so the caller sees the choice
 * without any callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	/// <summary>
	/// Adapter of the ListView which display the name of all groups form wich user can choose some contacts to start Adhoc conference
	/// </summary>
	public class GroupDialOutAdapter:BaseAdapter<ConferenceContactGroup>
	{
	
		List<ConferenceContactGroup> conferenceGroup;
		List <ConferenceContactGroup> selectedGroup;
		Activity context;	
		
		//Constructor of this class
		public GroupDialOutAdapter(Activity context,List<ConferenceContactGroup> conferenceGroup,List <ConferenceContactGroup>selectedGroup)
	
		{
	        this.context = context;
	        this.conferenceGroup=conferenceGroup;
			this.selectedGroup=selectedGroup;
			
		}
		public override long GetItemId(int position)
		{
	        return position;
		}
		public override ConferenceContactGroup this[int position]
		{
		     get
		     {
		            return conferenceGroup[position];
		     }
		}
		
		public override int Count
		{

		        get
		        {
		            return conferenceGroup.Count;
		        }
		}
		
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ConferenceContactGroup item = conferenceGroup[position];
			View view = convertView;
			if (view == null)//no view to re-use , create new 
			{
				
				view = context.LayoutInflater.Inflate(Resource.Layout.GroupDialOutListItem,null);
				CheckBox chkCheck=view.FindViewById<CheckBox>(Resource.Id.chkCheck);
				CustomisePropertyOfControl.SetCustomiseNormalFont(chkCheck);
				chkCheck.Text = item.Name+" ("+item.Contacts.Count+")";
				chkCheck.Checked=selectedGroup.Contains(item);
				chkCheck.Tag=position;
			// Attached only on inflation, the handler reads Tag at tap time, so a recycled box
			// acts on the group it currently shows.
			chkCheck.Click+=(c,e)=>
			{
				ConferenceContactGroup group=conferenceGroup[(int)chkCheck.Tag];
			// The tap toggles membership rather than reading Checked, which holds as long as the
			// box was drawn from the same list.
			if (selectedGroup.Contains(group))
			{
							
						selectedGroup.Remove(group);
							
					}
			else
			{
				
				selectedGroup.Add(group);
					}
			};
				
			}
			
			else
			{ 
				
				// A reused row gets its label, checked state and Tag refreshed, but no new
				// handler.
				CheckBox chkCheck=view.FindViewById<CheckBox>(Resource.Id.chkCheck);
				CustomisePropertyOfControl.SetCustomiseNormalFont(chkCheck);
				chkCheck.Text = item.Name+" ("+item.Contacts.Count+")";
				chkCheck.Checked=selectedGroup.Contains(item);
				chkCheck.Tag=position;
								
			}
		return view;
	}
	}
}
