/*
 * Shows one conference's details as a list of heading and value rows, with buttons to invite or
 * dial in and an edit menu. Its BlConferenceDetail is handed over through SharedObjects and
 * cleared on pickup; the activity finishes at once if there is none. The business object fills
 * Conf and StartTime and calls back through the view methods here. To move to another screen, it
 * stores the next business object in a SharedObjects slot and then starts the matching activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Provider;
using Java.Util;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Orientation and screen size changes are declared as handled, so the activity is not rebuilt
    /// on rotation, which would lose the already-consumed business object.
    /// </summary>
    [Activity(Label = "DetailConference", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DetailConference : Activity, IViewConferenceDetail
    {
        BlConferenceDetail conferenceDetailBL;
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private List<string> Listconference = new List<string>();
        private EnConference conference = null;
        private EnUser user = null;
        private Button invite;
        private Button dialin;

        private string startTime = null;

        public EnConference Conf
        {
            get { return conference; }
            set { conference = value; }
        }
        public EnUser User
        {
            get { return user; }
            set { user = value; }
        }

        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        /// <summary>
        /// Shows a non-cancelable alert whose OK button only closes it.
        /// </summary>
        public void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetCancelable(false);
            builder.SetPositiveButton(Resource.String.OK, delegate { return; });
            builder.SetTitle(GetString(Resource.String.Alert));
            builder.SetMessage(message);
            builder.Create().Show();
        }

        /// <summary>
        /// The join business object goes into the same shared slot this activity read in OnCreate,
        /// for the dial-in screen to pick up.
        /// </summary>
        public void ShowJoinConferenceView(BlJoinConference blJoinConference)
        {
            SharedObjects.ConferenceDetailBL = blJoinConference;
            Intent intent = new Intent(this, typeof(Dialin));
            this.StartActivity(intent);
        }


        List<DetailConferenceList> conferenceDetail;
        /// <summary>
        /// Reads Conf and StartTime, so both must be set before this runs. The two PIN values get a
        /// trailing "#"; for example, a moderator PIN of 1234 shows as "1234#".
        /// </summary>
        public void ShowDetail()
        {
            this.conferenceDetail = new List<DetailConferenceList>()
                           {
                               new DetailConferenceList()
                               {
                                   Heading = GetString(Resource.String.lblRoomName),
                                   subHeading = this.conference.Name
                               },
                               new DetailConferenceList()
                               {
                                   Heading = GetString(Resource.String.StartTimeColon),
                                   subHeading = this.StartTime
                               },
                               new DetailConferenceList()
                               {
                                   Heading = GetString(Resource.String.DurationColon),
                                   subHeading = this.conference.Duration.ToString()
                               },
                                new DetailConferenceList()
                               {
                                   Heading = GetString(Resource.String.ModeratorPinColon)+" ",
                                   subHeading = this.conference.ModeratorPin+"#"
                               },
                                  new DetailConferenceList()
                               {
                                   Heading = GetString(Resource.String.ParticipantPinColon)+" ",
                                   subHeading =this.conference.ParticipantPin+"#"
                               }

           };

            ListView l = FindViewById<ListView>(Resource.Id.lstConferenceDetails);
            l.Adapter = new DetailConferenceAdapter(this, conferenceDetail);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The shared slot is read before anything else and emptied right away, so each
            // hand-off is used once.
            this.conferenceDetailBL = (BlConferenceDetail)SharedObjects.ConferenceDetailBL;
            SharedObjects.ConferenceDetailBL = null;

            base.OnCreate(bundle);

            // With nothing handed over there is no conference to show, so the activity closes
            // before building any UI.
            if (conferenceDetailBL == null)
            {
                Finish();
                return;
            }

            DateTime time = System.Convert.ToDateTime("10/01/2015");
            var tt = System.Convert.ToDateTime("10/01/2015");

            // The window feature must be requested before SetContentView adds content, or Android
            // rejects the request.
            RequestWindowFeature(WindowFeatures.ActionBar);

            SetContentView(Resource.Layout.DetailConference);
            ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            ActionBar.SetTitle(Resource.String.ConferenceDetailTitle);
            ActionBar.SetDisplayShowTitleEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            // Nosensor stops rotation from following the device sensor.
            RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Nosensor;

            ActionBar.SetIcon(new global::Android.Graphics.Drawables.ColorDrawable(global::Android.Graphics.Color.Transparent));

            string alertTxt = GetString(Resource.String.JoinConferenceAlertMessage);
            invite = FindViewById<Button>(Resource.Id.btnInvite);
            dialin = FindViewById<Button>(Resource.Id.btnDialin);

            SetCustomFont();

            invite.Click += (s, e) =>
            {
                conferenceDetailBL.AskToShowInviteView();
            };

            dialin.Click += (s, e) =>
            {
                conferenceDetailBL.AskToShowJoinConferenceView();
            };

            // The view registers with the business object last, after the layout and buttons are
            // ready for its callbacks.
            conferenceDetailBL.AddView(this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The edit menu appears for every room type but ReservationLess, which cannot be
            // edited. Conf must be set by the time the menu is built, or this throws.
            if (this.Conf.RoomType != ConferenceRoomType.ReservationLess)
            {
                this.MenuInflater.Inflate(Resource.Menu.EditJoinConference, menu);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuEdit:
                    {
                        conferenceDetailBL.AskToShowEditScheduleview();
                        return true;
                    }

                default:
                    break;
            }

            // Any item other than edit, including the home arrow enabled in OnCreate, closes this
            // screen.
            Finish();
            return true;
        }

        /// <summary>
        /// Passes the invite business object through its shared slot before starting the message
        /// screen.
        /// </summary>
        public void ShowInviteView(Shared.BusinessLayer.Blinvite InviteView)
        {
            SharedObjects.InviteBL = InviteView;
            Intent intent = new Intent(this, typeof(SendMessage));
            this.StartActivity(intent);
        }

        /// <summary>
        /// Passes the edit business object through its shared slot before starting the conference
        /// edit screen.
        /// </summary>
        public void ShowEditScheduleView(BlScheduleEditConference editScheduleBl)
        {
            SharedObjects.EditScheduleBl = editScheduleBl;
            Intent intent = new Intent(this, typeof(AddEditConferences));
            this.StartActivity(intent);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // While the shared refresh flag is set, coming back to this screen closes it. The flag
            // is not cleared here.
            if (SharedObjects.refresh)
                Finish();
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(invite);
            CustomisePropertyOfControl.SetCustomiseNormalFont(dialin);
        }
    }
}
