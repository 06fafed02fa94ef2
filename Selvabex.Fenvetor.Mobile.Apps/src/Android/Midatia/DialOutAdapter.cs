/*
 * Binds ContactAndGroupDialoutDetail items to rows of a selectable list. Each row shows a heading,
 * a subheading, a type icon and a check box. GetView inflates a row once, then recycles it and
 * rewrites every field from the item at the requested position. A tick is reported to the owner
 * through selectionPerform with the item's OtherInfo and the new checked state; the adapter never
 * writes IsSelected back to the item.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	public class DialOutAdapter : BaseAdapter<ContactAndGroupDialoutDetail> 
	{
		private Activity context;
		private List<ContactAndGroupDialoutDetail> contactAndGroupDialoutDetail;
		
		/// <summary>
		/// Called as (OtherInfo, isChecked) whenever a row's check box is clicked.
		/// </summary>
		private Action<object, bool> selectionPerform;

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
		
		public DialOutAdapter(Activity context, List<ContactAndGroupDialoutDetail> contactAndGroupDialoutDetail, Action<object, bool> selectionPerform)
		{
			this.context = context;
			this.contactAndGroupDialoutDetail = contactAndGroupDialoutDetail;
			this.selectionPerform = selectionPerform;
		}

		public override long GetItemId (int position)
		{
			// The position doubles as the row id, so ids stay stable only while the list itself is
			// unchanged.
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ContactAndGroupDialoutDetail item = this.contactAndGroupDialoutDetail [position];
			View view = convertView; // re-use an existing view, if one is available
			if (view == null) // otherwise create a new one
			{
				view = context.LayoutInflater.Inflate(Resource.Layout.participant_data_list_xlarge, null);
				var lblParticipantName = view.FindViewById<TextView> (Resource.Id.lblName);
				lblParticipantName.Text = item.Heading;
				
				var lblParticipantPhone = view.FindViewById<TextView> (Resource.Id.lblPhone);
				lblParticipantPhone.Text = item.SubHeading;
				
				var imgParticipantType = view.FindViewById<ImageView> (Resource.Id.participantType);
				imgParticipantType.SetImageResource(item.ImageResourceId);

				var chkParticipantName = view.FindViewById<CheckBox>(Resource.Id.chkParticipantName);
				// The tag stores the row position, and the click handler reads it at click time
				// rather than capturing position. This view may later be recycled for another row,
				// and only the tag is rewritten then.
				chkParticipantName.Tag = position;
				chkParticipantName.Checked = item.IsSelected;
				// By the time Click fires, the CheckBox has already toggled itself, so Checked is
				// the new state; for example, clicking an unticked box reports true.
				chkParticipantName.Click += (sender, e) => 
				{
					this.selectionPerform(this.contactAndGroupDialoutDetail[(int)chkParticipantName.Tag].OtherInfo, chkParticipantName.Checked);
				};
			}
			else
			{
				var lblParticipantName = view.FindViewById<TextView> (Resource.Id.lblName);
				lblParticipantName.Text = item.Heading;
				
				var lblParticipantPhone = view.FindViewById<TextView> (Resource.Id.lblPhone);
				lblParticipantPhone.Text = item.SubHeading;
				
				var imgParticipantType = view.FindViewById<ImageView> (Resource.Id.participantType);
				imgParticipantType.SetImageResource(item.ImageResourceId);

				var chkParticipantName = view.FindViewById<CheckBox>(Resource.Id.chkParticipantName);
				// A recycled view keeps the handler attached when it was inflated, so only the tag
				// and state are refreshed here. Adding a handler again would report each click
				// more than once.
				chkParticipantName.Tag = position;
				chkParticipantName.Checked = item.IsSelected;
			}
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<CheckBox>(Resource.Id.chkParticipantName));
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblName));
			CustomisePropertyOfControl.SetCustomiseBoldFont (view.FindViewById<TextView> (Resource.Id.lblPhone));
			return view;
		}
	}
}
