/*
 * Shows one upcoming event taken over from SharedObjects and lets the user edit a note, call the
 * dial-in number or save the extra details. The activity registers itself with the BlUpcomingEvent
 * as its view. The business object then reads and writes the pin and phone number straight through
 * the edit boxes, and the note through a plain property that is copied from the box on save. The
 * screen closes at once if no event was handed over.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Android.TypeFace;
using Selvabex.Fenvetor.Mobile.Apps.Android.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "OtherUpcomingEventDetails",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class OtherUpcomingEventDetails : Activity, IViewOtherUpcomingEventDetail
    {
        EditText txtNote;
        EditText txtDialInNumber;
        EditText txtConfPasscode;
        Button btnJoinConference;
        Button btnSave;
        /// <summary>
        /// Taken from SharedObjects in OnCreate; every button handler depends on it.
        /// </summary>
        BlUpcomingEvent blUpcomingEvent;

        /// <summary>
        /// Reads and writes the edit box directly, so it is only usable after OnCreate has found
        /// the views.
        /// </summary>
        public string ConferencePin
        {
            get
            {
                return txtConfPasscode.Text;
            }
            set
            {
                txtConfPasscode.Text = value;
            }
        }
        /// <summary>
        /// Not bound to txtNote. OnCreate copies it into the box and the save handler copies the
        /// box back.
        /// </summary>
        public string Note
        {
            get;
            set;
        }
        public string PhoneNumber
        {
            get
            {
                return txtDialInNumber.Text;
            }
            set
            {
                txtDialInNumber.Text = value;
            }
        }
        /// <summary>
        /// '#' is percent-encoded because in a URI it would start a fragment and cut off the rest.
        /// For example, "5551234#99" becomes "tel:5551234%2399". Returns an empty string on success
        /// or the exception text on failure, so callers can tell the two apart.
        /// </summary>
        public string DialNumber(string number)
        {
            number = number.Replace("#", "%23");
            try
            {
                global::Android.Content.Intent intent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionCall);
                intent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
                StartActivity(intent);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// The dialog has an empty callback, so it only informs and is dismissed.
        /// </summary>
        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(this, error
                               , null
                               , () =>
                             {
                             }
                               , null);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.OtherUpcomingEventDetailMain);

            // Built only for its effect on this activity; the instance is not kept.
            new CustomActionBar(this, Resource.String.title_upcoming_meet, Resource.Drawable.backbtn);

            txtNote = FindViewById<EditText>(Resource.Id.txtNote);
            txtDialInNumber = FindViewById<EditText>(Resource.Id.txtDialInNumber);
            txtConfPasscode = FindViewById<EditText>(Resource.Id.txtConfPasscode);
            btnJoinConference = FindViewById<Button>(Resource.Id.btnJoinConference);
            btnSave = FindViewById<Button>(Resource.Id.btnSave);

            CustomisePropertyOfControl.SetGeneralPurposeButton(btnJoinConference);
            CustomisePropertyOfControl.SetGeneralPurposeButton(btnSave);

            txtDialInNumber.Hint = GetString(Resource.String.instruction_label_3);
            txtConfPasscode.Hint = GetString(Resource.String.label_conf_pin);

            // Takes the event handed over through SharedObjects and clears the slot at once, so a
            // later screen never picks up a stale event. If the slot held no
            // BlUpcomingEvent, the screen closes.
            blUpcomingEvent = SharedObjects.UpcomingEventDetails as BlUpcomingEvent;
            SharedObjects.UpcomingEventDetails = null;
            if (blUpcomingEvent == null)
            {
                Finish();
                return;
            }
            // Registering comes before Note is read, so any note assigned during registration
            // appears in the box. If the note is empty, the title_note text is shown in its place.
            blUpcomingEvent.AddViewOtherUpcomingEventDetail(this);

            txtNote.Text = string.IsNullOrEmpty(Note) ? GetString(Resource.String.title_note) : Note;

            txtDialInNumber.ClearFocus();
            txtConfPasscode.ClearFocus();

            btnJoinConference.Click += BtnJoinConference_Click;
            btnSave.Click += BtnSave_Click;
        }

        /// <summary>
        /// The box is copied into Note first, because the property is not updated as the user
        /// types.
        /// </summary>
        void BtnSave_Click(object sender, EventArgs e)
        {
            Note = txtNote.Text;
            blUpcomingEvent.SaveCalenderEventExtraInfo();
        }

        /// <summary>
        /// Joining is left entirely to the business object; it may call back into DialNumber or
        /// ShowError.
        /// </summary>
        void BtnJoinConference_Click(object sender, EventArgs e)
        {
            blUpcomingEvent.JoinConference();
        }

        void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtNote);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtDialInNumber);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtConfPasscode);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnJoinConference);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnSave);
        }
    }
}
