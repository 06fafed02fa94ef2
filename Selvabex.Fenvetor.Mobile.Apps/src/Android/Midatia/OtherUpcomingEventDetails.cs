/*
 * Activity showing a conference's note, dial-in number and passcode, driven by a BlUpcomingEvent
 * handed over through SharedObjects. After attaching itself as the view, it exposes the three
 * fields through properties the business object can read and write, and forwards the join button
 * to JoinConference. DialNumber places a phone call on the business object's behalf and reports
 * failure as text rather than throwing.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using System;
using Android.Content;
using Android.Net;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  [Activity(Label = "OtherUpcomingEventDetails")]
  public class OtherUpcomingEventDetails : Activity, IViewOtherUpcomingEventDetail
  {
    EditText txtNote;
    EditText txtDialInNumber;
    EditText txtConfPasscode;
    Button btnJoinConference;
    BlUpcomingEvent blUpcomingEvent;

    /// <summary>
    /// Reads and writes the passcode field directly, so it works only after OnCreate has looked up
    /// the controls.
    /// </summary>
    public string ConferencePin
    {
      get
      {
        return this.txtConfPasscode.Text;
      }
      set
      {
        this.txtConfPasscode.Text = value;
      }
    }

    public string Note
    {
      get
      {
        return this.txtNote.Text;
      }
      set
      {
        this.txtNote.Text = value;
      }
    }

    public string PhoneNumber
    {
      get
      {
        return this.txtDialInNumber.Text;
      }
      set
      {
        this.txtDialInNumber.Text = value;
      }
    }

    /// <summary>
    /// Returns an empty string when a call was started or a permission request was made, and the
    /// exception text if anything threw. On Marshmallow and above a call needs runtime permission;
    /// without it a request is raised and no call is placed on this attempt. The number is
    /// percent-escaped before the tel: URI is built, so "+1 555" becomes "%2B1%20555".
    /// </summary>
    public string DialNumber(string number)
    {
      try
      {
        if (AndroidPermission.IsMarshmallowOrAbove())
        {
          if (AndroidPermission.CheckCallingPermission(this))
          {
            number = global::System.Uri.EscapeDataString(number);
            var uri = global::Android.Net.Uri.Parse("tel:" + number);
            var intent = new Intent(Intent.ActionCall);
            intent.SetData(uri);
            StartActivity(intent);
          }
          else
          {
            AndroidPermission.RequestCallPhonePermission(this);
          }
        }
        else
        {
          number = global::System.Uri.EscapeDataString(number);
          var uri = global::Android.Net.Uri.Parse("tel:" + number);
          var intent = new Intent(Intent.ActionCall);
          intent.SetData(uri);
          StartActivity(intent);
        }
        return "";
      }
      catch (Exception ex)
      {
        return ex.ToString();
      }
    }

    /// <summary>
    /// The dialog's button action is empty, so pressing it only closes the message.
    /// </summary>
    public void ShowError(string error)
    {
      SelvabexDialogBox.Show(this, error, null, () =>
                                  {
                                  }, null);
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      this.SetContentView(Resource.Layout.OtherConferenceDetail);
      new CustomActionBar(this, Resource.String.lbl_upcoming_event, Resource.Drawable.ApplicationLogoWithName);
      this.txtNote = this.FindViewById<EditText>(Resource.Id.UpcomingEventNote);
      this.txtDialInNumber = this.FindViewById<EditText>(Resource.Id.UpcomingEventDialInNumber);
      this.txtConfPasscode = this.FindViewById<EditText>(Resource.Id.UpcomingEventConfPasscode);
      this.btnJoinConference = this.FindViewById<Button>(Resource.Id.UpcomingEventJoinConference);
      // The business object is passed through a shared static slot and cleared right away so it is
      // not picked up again; the screen closes if it was not set.
      this.blUpcomingEvent = SharedObjects.UpcomingEventDetails as BlUpcomingEvent;
      SharedObjects.UpcomingEventDetails = null;
      if (this.blUpcomingEvent == null)
      {
        this.Finish();
        return;
      }
      // Registration comes before the note check, so whatever note the field holds at that point
      // is kept, and an empty note is replaced by the ConferenceNotIncluded text.
      this.blUpcomingEvent.AddViewOtherUpcomingEventDetail(this);
      this.txtNote.Text = (string.IsNullOrEmpty(this.Note)) ? this.GetString(Resource.String.ConferenceNotIncluded) : this.Note;
      // Clearing focus keeps the dial-in and passcode fields from starting with the cursor in
      // them.
      this.txtDialInNumber.ClearFocus();
      this.txtConfPasscode.ClearFocus();
      this.btnJoinConference.Click += BtnJoinConference_Click;
    }

    private void BtnJoinConference_Click(object sender, EventArgs e)
    {
      this.blUpcomingEvent.JoinConference();
    }
  }
}
