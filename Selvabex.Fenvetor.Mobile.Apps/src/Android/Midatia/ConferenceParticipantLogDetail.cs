/*
 * Shows one participant's call details as a five-row list of headings and values. OnCreate takes
 * the business object from the shared slot and registers this activity as its detail view. It then
 * builds the rows from the Phone, Type, Direction, JoinTime and Duration properties and binds them
 * through ConferenceParticipantLogDetailAdapter.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "ConferenceParticipantLogDetail")]
    public class ConferenceParticipantLogDetail : Activity, IViewConferenceParticipantLogDetail
    {
        /// <summary>
        /// Holds the rows built by CreateList; it stays null until OnCreate gets past the
        /// business-object check.
        /// </summary>
        List<DetailConferenceList> ParticipantDetailList;

        BlConferenceLog blConferenceLog;

        public string Name { get; set; }

        public string Phone { get; set; }

        public string Direction { get; set; }

        public string Type { get; set; }

        public DateTime JoinTime { get; set; }

        public double Duration { get; set; }
        

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The business object is handed over through a shared static slot and cleared at once,
            // so a second activity cannot pick up the same instance; if the slot is empty on entry
            // the screen closes.
            blConferenceLog = (BlConferenceLog)SharedObjects.ConferenceLog;
            SharedObjects.ConferenceLog = null;
            if (blConferenceLog == null)
            {
                Finish();
                return;
            }

            SetContentView(Resource.Layout.ConferenceParticipantLogDetail);

            new CustomActionBar(this, Resource.String.participantloghistory, Resource.Drawable.icon_back, null, 0, null);

            ListView ParticipantDetailListView = base.FindViewById<ListView>(Resource.Id.participant_listview_content);

            // CreateList reads the detail properties straight away, so anything this call sets on
            // them has to happen before the list is built.
            blConferenceLog.AddConferenceParticipantLogDetail(this);
            
            CreateList();

            ParticipantDetailListView.Adapter = new ConferenceParticipantLogDetailAdapter(this, ParticipantDetailList);             
        }


        /// <summary>
        /// Builds the rows in a fixed order: number, type, direction, join time and duration. Each
        /// heading is a localized string resource, and each value is the current property value
        /// turned into text.
        /// </summary>
        void CreateList()
        {
            ParticipantDetailList = new List<DetailConferenceList>();
            ParticipantDetailList.Add(new DetailConferenceList { Heading = GetString(Resource.String.number), subHeading = Phone });
            ParticipantDetailList.Add(new DetailConferenceList { Heading = GetString(Resource.String.type), subHeading = Type });
            ParticipantDetailList.Add(new DetailConferenceList { Heading = GetString(Resource.String.direction), subHeading = Direction });
            ParticipantDetailList.Add(new DetailConferenceList { Heading = GetString(Resource.String.jointime), subHeading = Utility.GetFormatedDateTime(JoinTime) });
            // Duration is a double printed with the default format for the current culture and no
            // unit, so 42.5 shows as 42.5 or 42,5 depending on the culture.
            ParticipantDetailList.Add(new DetailConferenceList { Heading = GetString(Resource.String.duration), subHeading = Duration.ToString() });
        }
    }


}
