/*
 * Draws one row per participant, showing the phone number and the formatted join time. It keeps no
 * list of its own: Count, the indexer and GetView all read the owning activity's Participants
 * property at call time. That property must therefore be set before the list view first asks for
 * its count, and a new list appears after NotifyDataSetChanged.
 */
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
	public class ConferenceParticipantLogAdapter:BaseAdapter<ParticipantCdr>
	{

		Activity context;	
		ConferenceParticipantLog ConferenceParticipant;
		public ConferenceParticipantLogAdapter(ConferenceParticipantLog ConferenceParticipant)
		{

			this.ConferenceParticipant = ConferenceParticipant; 
			// The owning activity doubles as the context whose LayoutInflater builds new rows.
			this.context=ConferenceParticipant;

		}
		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{

			get
			{
				return ConferenceParticipant.Participants.Count;
			}
		}

		public override  ParticipantCdr this[int position]
		{
			get
			{
				return ConferenceParticipant.Participants[position];
			}
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ParticipantCdr item = ConferenceParticipant.Participants[position];
			View view = convertView;
			if (view == null)//no view to re-use , create new 
			{

				view = context.LayoutInflater.Inflate(Resource.Layout.Participant_list_item,null);

			}
			// Fields are written on every call so a recycled row never keeps another participant's
			// data.
			view.FindViewById<TextView>(Resource.Id.name).Text = item.Phone;
			view.FindViewById<TextView>(Resource.Id.participantjointime).Text=Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetFormatedDateTime(item.JoinTime);
			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.name));
			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.participantjointime));
			return view;
		}
		
	}
}
