/*
 * Shows one extension as a fixed list of detail rows and opens its inward numbers screen when the
 * inward numbers row is tapped. OnCreate takes the BlPbxDirectory handed over through
 * SharedObjects.PbxDirectory and clears the slot. It registers this view so the business layer
 * fills the properties, then builds the rows from them and binds them to the list. A tap is passed
 * back to the business layer through AskToShowInwardAccessView. The ShowInwardAccessView callback
 * then puts a business object back in the slot and starts PbxInwardAccessNumbers.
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
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Detail screen for one extension, and the entry point to its inward number list.
    /// </summary>
    [Activity(Label = "PbxDirectoryDetails")]
    public class PbxDirectoryDetails : Activity, IViewPbxExtensionDetial
    {     
        #region private variables
        /// <summary>
        /// Stays set for the life of the screen so the item click handler can call back into it;
        /// the null check in OnCreate closes the screen before any row could be tapped without it.
        /// </summary>
        private BlPbxDirectory blPbxDirectory;
        /// <summary>
        /// The row list built in OnCreate, whose length and the position of the inward numbers row
        /// depend on ShowOnlineTime.
        /// </summary>
        public List<DetailConferenceList> pbxDirectoryDetails; 
        #endregion

        #region property
        /// <summary>
        /// These properties are filled by the business layer during AddViewPbxExtensionDetail and
        /// read only once, in OnCreate, so changing them later does not update the rows shown.
        /// </summary>
        public string Extension { get; set; }
        public int InwardNumbersCount { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public bool ShowOnlineTime { get; set; }
        public DateTime OnlineTime { get; set; }
        public PbxExtensionStatus Status { get; set; }
        #endregion

        #region method
        /// <summary>
        /// Passes the same business object on to PbxInwardAccessNumbers through the shared slot.
        /// </summary>
        public void ShowInwardAccessView(BlPbxDirectory  blPbxDirectory)
        {
            // PbxInwardAccessNumbers reads this slot in its own OnCreate without clearing it.
            SharedObjects.PbxDirectory = blPbxDirectory;
            var intent = new Intent(this, typeof(PbxInwardAccessNumbers));
            StartActivity(intent);
        }
        #endregion

        #region events
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.pbx_directory_details_layout);

            CustomActionBar customActionBar = new CustomActionBar(this, Resource.String.pbxDirectory, Resource.Drawable.icon, null, 0, null);

            ListView pbxDirectoryDetailListview = FindViewById<ListView>(Resource.Id.pbxDirectoryDetailListview);
            // The handler is attached before the null check, but when no business object arrives
            // the screen finishes with no adapter, so no row can be clicked.
            pbxDirectoryDetailListview.ItemClick+=Listview_ItemClick;

            // The business object is taken and the slot cleared, and registering fills the
            // properties that the rows below read.
            blPbxDirectory = (BlPbxDirectory)SharedObjects.PbxDirectory;
            SharedObjects.PbxDirectory = null;
            // Without a handed-over object there is nothing to register with, so the screen closes
            // instead of showing empty rows.
            if (blPbxDirectory == null)
            {
                Finish();
                return;
            }
            // This must run before the status switch and the row lists, since every value they
            // read comes from this registration.
            blPbxDirectory.AddViewPbxExtensionDetail(this);

            // Stays empty when the switch below matches no case.
            string statusString = string.Empty;

            // A status not matched leaves the status row empty.
            switch (this.Status)
            {
                case PbxExtensionStatus.Unsupported:
                    statusString = GetString(Resource.String.unsupported);
                    break;

                case PbxExtensionStatus.Offline:
                    statusString = GetString(Resource.String.offline);
                    break;
                case PbxExtensionStatus.Online:
                    statusString = GetString(Resource.String.online);
                    break;
                case PbxExtensionStatus.Unregistered:
                    statusString = GetString(Resource.String.unregistered);
                    break;
                case PbxExtensionStatus.NotInstalled:
                    statusString = GetString(Resource.String.notInstalled);
                    break;
            }

            // The online-time row is inserted before the inward numbers row, which moves that row
            // from index 4 to index 5.
            if (ShowOnlineTime)
            {
                // Example: with ShowOnlineTime true the rows are name 0, extension 1, type 2,
                // status 3, last online time 4, inward numbers 5.
                pbxDirectoryDetails = new List<DetailConferenceList>()
                {
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.extensionName),
                        subHeading = Name
                    },
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.extension),
                        subHeading = Extension
                    },
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.extensionType),
                        subHeading = Type
                    },
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.status),
                        subHeading = statusString
                    },
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.lastOnlineTime),
                        subHeading = Utility.GetFormatedDateTime(OnlineTime)
                    },
                    new DetailConferenceList()
                    {
                    Heading = GetString(Resource.String.inwardNumbers),
                    subHeading = InwardNumbersCount.ToString(), imageId = ((InwardNumbersCount > 0)? Resource.Drawable.arrow : 0)
                }
                };
            }
            else
            {
                // Example: without the online time there are five rows, and inward numbers sits at
                // index 4. In both lists the arrow image id is 0 when the count is 0, and the
                // click handler ignores taps on that row in the same case.
                pbxDirectoryDetails = new List<DetailConferenceList>()
                {
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.extensionName),
                        subHeading = Name
                    },
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.extension),
                        subHeading = Extension
                    },
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.extensionType),
                        subHeading = Type
                    },
                    new DetailConferenceList()
                    {
                        Heading = GetString(Resource.String.status),
                        subHeading = statusString                        
                    },
                    new DetailConferenceList()
                    {
                    Heading = GetString(Resource.String.inwardNumbers),
                    subHeading = InwardNumbersCount.ToString(), imageId = ((InwardNumbersCount > 0)? Resource.Drawable.arrow : 0)
                }
                };
            }
            // The adapter is bound once with this list, so the rows are not refreshed while the
            // screen stays open.
            pbxDirectoryDetailListview.Adapter = new PbxDirectoryDetailsAdapter(pbxDirectoryDetails, this);
        }

        /// <summary>
        /// The indices must match where the inward numbers row sits: 5 with the online time shown
        /// and 4 without it. Reordering the rows needs this changed too.
        /// </summary>
        void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Example: with ShowOnlineTime false and InwardNumbersCount 3, a tap at position 4
            // fails this check and passes the next one. ShowOnlineTime lets at most one of the two
            // checks match a tap.
            if (ShowOnlineTime && e.Position == 5 && InwardNumbersCount > 0)
            {
                // Opening the next screen goes through the business layer, which answers through
                // the ShowInwardAccessView callback.
                blPbxDirectory.AskToShowInwardAccessView();
            }
            if (!ShowOnlineTime && e.Position == 4 && InwardNumbersCount > 0)
            {
                blPbxDirectory.AskToShowInwardAccessView();
            }

        }
        #endregion
    }
}
