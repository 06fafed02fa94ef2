/*
 * Draws selectable rows of contacts or groups, each with a name, a number, an image and a
 * checkbox, and reports every checkbox tap to the caller's selectionPerform callback. Each row's
 * checkbox Tag is rewritten with the current position on every GetView, so the single click
 * handler attached when the row was first inflated always resolves the item the row now shows. The
 * item's IsSelected flag drives the drawn checked state and is flipped after each callback.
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
	using global::Android.Content.Res;
	using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
	
	public class DialOutAdapter : BaseAdapter <ContactAndGroupDialoutDetail>
	{
		List < ContactAndGroupDialoutDetail > contactAndGroupDialoutDetail;
		Activity context;	
		System.Action<object,bool> selectionPerform;
		public override int Count
		{
			get
			{
				return contactAndGroupDialoutDetail.Count;
			}
		}
		public override ContactAndGroupDialoutDetail this[int position]
		{
			get
			{
				return contactAndGroupDialoutDetail[position];
			}	
		}
		
		public DialOutAdapter(Activity context ,List < ContactAndGroupDialoutDetail > contactAndGroupDialoutDetail, System.Action<object,bool> selectionPerform)
		
		{
	        this.context = context;
	        this.contactAndGroupDialoutDetail = contactAndGroupDialoutDetail;
			this.selectionPerform = selectionPerform;

		}
		public override long GetItemId (int position)
		{
	        return position;
		}
		
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ContactAndGroupDialoutDetail item = contactAndGroupDialoutDetail[position];

			View view = convertView;
			if (view == null) {
				//no view to re-use, create new 
				view = context.LayoutInflater.Inflate (Resource.Layout.DialOutRowView, null);
				view.FindViewById<TextView> (Resource.Id.lblName).Text = item.Heading;
				view.FindViewById<TextView> (Resource.Id.lblNumber).Text = item.SubHeading;
				view.FindViewById<ImageView> (Resource.Id.img).SetImageResource (item.ImageResourceId);
				CheckBox chkParticipantName = view.FindViewById<CheckBox> (Resource.Id.chkSelect);
				chkParticipantName.Tag = position;
				chkParticipantName.Checked = item.IsSelected;
				// The handler is attached only to freshly inflated rows; adding it on reuse would
				// make one tap fire several times.
				chkParticipantName.Click += new EventHandler(ChkParticipantName_Click);
			} else {
				view.FindViewById<TextView> (Resource.Id.lblName).Text = item.Heading;	
				view.FindViewById<TextView> (Resource.Id.lblNumber).Text = item.SubHeading;	
				view.FindViewById<ImageView> (Resource.Id.img).SetImageResource (item.ImageResourceId);
				CheckBox chkParticipantName = view.FindViewById<CheckBox> (Resource.Id.chkSelect);
				chkParticipantName.Tag = position;
				chkParticipantName.Checked = item.IsSelected;	
			}
			// Fonts apply in both branches: the checkbox and name use the normal face, the number
			// the bold one.
			CheckBox chkSelect=view.FindViewById<CheckBox>(Resource.Id.chkSelect);
			CustomisePropertyOfControl.SetCustomiseNormalFont(chkSelect);
			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.lblName));
			CustomisePropertyOfControl.SetCustomiseBoldFont(view.FindViewById<TextView>(Resource.Id.lblNumber));
			return view;
			

		}
		
		    private  void ChkParticipantName_Click (object sender, EventArgs e)
		   {
			
			CheckBox chkCheck = (CheckBox)sender;
			// Tag holds the position stored by the latest GetView, so the lookup follows row
			// recycling.
			int position = (Int32)chkCheck.Tag;
			ContactAndGroupDialoutDetail item = contactAndGroupDialoutDetail[position];

			//calling back the selection performed method by adding or removing occupant from the conference occupant list
			selectionPerform(item.OtherInfo,chkCheck.Checked); 	
			// IsSelected is toggled rather than copied from Checked; starting from an unselected
			// item, a tap sends true to the callback and sets IsSelected to true, keeping the two
			// in step.
			item.IsSelected = !item.IsSelected;
		
		}
	  
	 
	}
}
