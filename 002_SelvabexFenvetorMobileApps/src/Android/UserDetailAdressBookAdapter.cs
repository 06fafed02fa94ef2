/*
 * Lists contacts with a name, a number text built by AppUtility.GetPhoneExentsion, and a checkbox
 * whose state comes from the numberStatus dictionary keyed by each contact's DialOutNumber. A tap
 * passes that number and the box's new checked state to BlUserContactsGroups.AddContects. The
 * adapter never writes numberStatus itself, so a redrawn row shows whatever that dictionary holds
 * at the time.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	using global::Android.App;
	using global::Android.Content;
	using global::Android.OS;
	using global::Android.Views;
	using global::Android.Widget;
	using global::Android.Graphics;
	using System.Collections.Generic;
	using Java.Lang;
	using Java.Util;
	using Selvabex.Fenvetor.PublicApi.Contracts.v11;
	using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
	
	public class UserDetailAdressBookAdapter : BaseAdapter <ConferenceParticipant>
	{
		List <ConferenceParticipant> contact;
		Activity context;	
		
		Dictionary <string,bool> numberStatus;
		/// <summary>
		/// This is the BlUserContactsGroups passed in as editScheduleBl, and it receives every
		/// checkbox change.
		/// </summary>
		BlUserContactsGroups groupDetailContact;
		

		public UserDetailAdressBookAdapter(Activity context, List <ConferenceParticipant> contact,Dictionary <string,bool> numberStatus,BlUserContactsGroups editScheduleBl)
	
		{
	        this.context = context;
	        this.contact = contact;
	        this.numberStatus = numberStatus;
			groupDetailContact=editScheduleBl;
			
			
		}
		public override long GetItemId (int position)
		{
	        return position;
		}
		public override Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceParticipant this [int position]
		{
		        get
		        {
		            return contact[position];
		        }
		}
		
		public override int Count
		{
		        get
		        {
		            return contact.Count;
		        }
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ConferenceParticipant item = contact[position];
			View view = convertView;
			if (view == null)//no view to re-use , create new 
			{
				
				view = context.LayoutInflater.Inflate(Resource.Layout.AdressBookListItem,null);
				view.FindViewById<TextView>(Resource.Id.lblParticipantName).Text=item.Name;
				view.FindViewById<TextView>(Resource.Id.lblNumber).Text=AppUtility.GetPhoneExentsion(item);
				CheckBox chkCheck = view.FindViewById<CheckBox>(Resource.Id.chkCheck);
			    CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.lblParticipantName));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.lblNumber));
				chkCheck.SetTypeface(taltanexFont.font,TypefaceStyle.Normal);
			
				// The dictionary indexer throws KeyNotFoundException for a missing key, so every
				// listed DialOutNumber must be present in numberStatus before its row is drawn.
				chkCheck.Checked=numberStatus[item.DialOutNumber];

				chkCheck.Tag=position;
			    // Attached only on inflation; the contact is found through the sender's Tag, which
			    // each GetView resets, so a recycled row reports the contact it shows now.
			    chkCheck.Click+=(sender,e)=>
				{
					// Checked already holds the new state when Click fires, so a tap on an empty
					// box sends true.
					if (chkCheck.Checked==true)
					{
						
				groupDetailContact.AddContects(contact [(int)(sender as CheckBox).Tag].DialOutNumber,true);
					}
					else
					{
				groupDetailContact.AddContects(contact [(int)(sender as CheckBox).Tag].DialOutNumber,false);
			
					}
			};
			}
			
			else
			{ 
				// A reused row is refilled with the same steps minus the handler, which stays from
				// inflation.
				view.FindViewById<TextView>(Resource.Id.lblParticipantName).Text=item.Name;
				view.FindViewById<TextView>(Resource.Id.lblNumber).Text=AppUtility.GetPhoneExentsion(item);
				CheckBox chkCheck = view.FindViewById<CheckBox>(Resource.Id.chkCheck);
			    CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.lblParticipantName));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.lblNumber));
				chkCheck.SetTypeface(taltanexFont.font,TypefaceStyle.Normal);
				
				chkCheck.Checked=numberStatus[contact[position].DialOutNumber];
				chkCheck.Tag=position;
			}

		
	
	return view;
		}



		

				
	
			 
	}
}
