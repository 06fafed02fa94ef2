/*
 * Binds a caller-supplied list of conference participants to rows that show the name, the email in
 * parentheses when there is one, and the dial-out number. Each row also has a checkbox that
 * switches the participant's Type between Participant and Moderator, and a remove icon that
 * deletes the participant. Both controls change the list directly rather than a copy. The tags set
 * in GetView tie each control to its row's position.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  /// <summary>
  /// Adapter for conference participants with a role checkbox and a remove icon that change the
  /// shared list directly.
  /// </summary>
  public class ParticipantAdpter : BaseAdapter<ConferenceParticipant>
  {
    /// <summary>
    /// The caller's list reference is stored, so role changes and removals made here are seen by
    /// any other holder of the same list.
    /// </summary>
    List<ConferenceParticipant> list;
    Activity context;

    public ParticipantAdpter(Activity context, List<ConferenceParticipant> list)
    {
      this.list = list;
      this.context = context;
    }

    /// <summary>
    /// The id is just the position, so after a removal every later row's id drops by one.
    /// </summary>
    public override long GetItemId(int position)
    {
      return position;
    }

    public override ConferenceParticipant this[int position]
    {
      get
      {
        return this.list[position];
      }
    }

    public override int Count
    {
      get
      {
        return this.list.Count;
      }
    }

    /// <summary>
    /// Handlers are attached only on inflation and read the row position from their tags, so the
    /// tags must be refreshed whenever a row is reused.
    /// </summary>
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      CheckBox participantType;
      ImageView remove;
      // Stays empty when Email is null or empty, so only the name shows; for example, Name "Ann"
      // with Email "a@x" gives "Ann (a@x)".
      string email = string.Empty;
      ConferenceParticipant participant = this.list[position];
      View view = convertView;

      // The new-view and reused-view branches bind the same fields, so any change to what a row
      // displays must be made in both.
      if (view == null)
      {
        view = this.context.LayoutInflater.Inflate(Resource.Layout.ParticipantList, null);
        if (!string.IsNullOrEmpty(participant.Email))
        {
          email = " (" + participant.Email + ")";
        }
        view.FindViewById<TextView>(Resource.Id.ParticipantName).Text = participant.Name + email;
        view.FindViewById<TextView>(Resource.Id.ParticipantNumber).Text = participant.DialOutNumber;
        remove = view.FindViewById<ImageView>(Resource.Id.ParticipantImage);
        participantType = view.FindViewById<CheckBox>(Resource.Id.ParticipantType);
        // Checked means the Participant role; unchecked means Moderator.
        participantType.Checked = participant.Type == ConferenceParticipantType.Participant;
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.ParticipantName));
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.ParticipantNumber));
        CustomisePropertyOfControl.SetCustomiseNormalFont(participantType);
        remove.Tag = position;
        participantType.Tag = position;
        participantType.Click += (sender, e) =>
        {
          // The checkbox is already toggled when Click fires, so its new state picks the role. The
          // index comes from the tag, so a reused row updates the participant it currently shows.
          if (participantType.Checked == true)
          {
            this.list[(int)((CheckBox)sender).Tag].Type = ConferenceParticipantType.Participant;
          }
          else
          {
            this.list[(int)((CheckBox)sender).Tag].Type = ConferenceParticipantType.Moderator;
          }
        };
        remove.Click += (sender, e) =>
        {
          // Removing shifts the later items down one place; the refresh below rebinds the rows so
          // their tags match the new positions.
          this.list.RemoveAt((int)((ImageView)sender).Tag);
          this.NotifyDataSetChanged();
        };
      }
      else
      {
        if (!string.IsNullOrEmpty(participant.Email))
        {
          email = " (" + participant.Email + ")";
        }
        view.FindViewById<TextView>(Resource.Id.ParticipantName).Text = participant.Name + email;
        view.FindViewById<TextView>(Resource.Id.ParticipantNumber).Text = participant.DialOutNumber;
        remove = view.FindViewById<ImageView>(Resource.Id.ParticipantImage);
        participantType = view.FindViewById<CheckBox>(Resource.Id.ParticipantType);
        participantType.Checked = participant.Type == ConferenceParticipantType.Participant;
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.ParticipantName));
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.ParticipantNumber));
        CustomisePropertyOfControl.SetCustomiseNormalFont(participantType);
        // For example, a row first inflated for position 0 and reused for position 5 gets tag 5
        // here, so its clicks act on list[5].
        remove.Tag = position;
        participantType.Tag = position;
      }
      return view;
    }
  }
}
