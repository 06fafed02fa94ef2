/*
 * Shows four detail rows for one ACD queue: status, online time, whether agent login is required,
 * and the code. OnCreate takes a BlUserAcd from the shared slot and registers this activity
 * through AddViewAcdDetailView. It then builds the rows from the public properties, so those
 * properties must hold their values by the time that call returns. A static field keeps the
 * business object across recreation, and OnDestroy releases it only when the activity is
 * finishing.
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
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Util;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "PbxAcdQueqeDetail")]
    public class PbxAcdQueqeDetail : Activity, IViewAcdDetail
    {
        #region private variables
        private List<DetailConferenceList> AcdQueqeDetail;
        private ListView pbxAcdQueqeDetailListview;
        private BlUserAcd blUserAcd;
        /// <summary>
        /// Static, so it outlives the activity instance. It is cleared in OnDestroy only when
        /// IsFinishing is true.
        /// </summary>
        private static BlUserAcd retainedBlUserAcd;
        #endregion

        #region property
        public bool AgentLoginRequired { get; set; }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool Online { get; set; }

        public string AcdCode { get; set; }
        public DateTime OnlineTime { get; set; }
        #endregion

        #region events
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PbxAcdQueqeDetailLayout);

            CustomActionBar customActionBar = new CustomActionBar(this, Resource.String.directoryDetails, Resource.Drawable.icon, null, 0, null);
            this.pbxAcdQueqeDetailListview = FindViewById<ListView>(Resource.Id.pbxAcdQueqeDetailListview);

            // The business object is taken from the shared slot and the slot is cleared; it is kept
            // so this screen can be recreated after a configuration change.
            blUserAcd = (BlUserAcd)SharedObjects.AcdQueqeDetail ?? retainedBlUserAcd;
            retainedBlUserAcd = blUserAcd;
            SharedObjects.AcdQueqeDetail = null;

            blUserAcd.AddViewAcdDetailView(this);
            
            // The rows are fixed in this order. The online time row is blank when OnlineTime is
            // not later than 1 January of year 1, the value of an unset DateTime. The code row
            // falls back to the noCode string when AcdCode is null, empty or whitespace.
            AcdQueqeDetail = new List<DetailConferenceList>()
             {
            new DetailConferenceList()
                    {
                     Heading = GetString(Resource.String.status),
                    subHeading = Online? GetString(Resource.String.online) : GetString(Resource.String.offline)
            },
                 new DetailConferenceList()
                 {
                  Heading = GetString(Resource.String.onlineTime),
                  subHeading = (OnlineTime.CompareTo(new DateTime(1,1,1))<=0? "": Utility.GetFormatedDateTime(OnlineTime))
             },
                new DetailConferenceList()
                    {
                     Heading = GetString(Resource.String.loginRequired),
                     subHeading = AgentLoginRequired ? GetString(Resource.String.yes) : GetString(Resource.String.no)
                },

                 new DetailConferenceList()
                 {
                  Heading = GetString(Resource.String.code),
                     subHeading = (string.IsNullOrWhiteSpace(AcdCode))? GetString(Resource.String.noCode) : AcdCode 
                 }                
                 };

            this.pbxAcdQueqeDetailListview.Adapter = new PbxAcdQueqeDetailAdapter(this, AcdQueqeDetail);
        }

        protected override void OnDestroy()
        {
            // A destroy caused by a configuration change leaves IsFinishing false, so the retained
            // object survives for the next instance.
            if (IsFinishing)
            {
                retainedBlUserAcd = null;
            }
            base.OnDestroy();
        }
        #endregion
    }
}
