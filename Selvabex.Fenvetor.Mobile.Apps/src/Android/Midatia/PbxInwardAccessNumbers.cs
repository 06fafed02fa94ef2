/*
 * Lists the inward access numbers for the PBX directory. OnCreate takes the BlPbxDirectory from
 * SharedObjects.PbxDirectory and registers this activity with AddInwardAccessView. It then builds
 * the adapter from the Numbers property, so Numbers must be set by the time that call returns.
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
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Android.Util;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "PbxInwardAccessNumbers")]
    public class PbxInwardAccessNumbers : Activity, IViewInwardAccessNumber
    {
        #region private variables
        private BlPbxDirectory blPbxDirectory;
        #endregion

        #region properties
        /// <summary>
        /// Read once, when the adapter is created at the end of OnCreate.
        /// </summary>
        public List<string> Numbers { get; set; }
        #endregion
        
        #region method
        /// <summary>
        /// Required by the view contract. This screen takes no action when it is called.
        /// </summary>
        public void ShowDetail()
        {
            //no action required
        }
        #endregion

        #region event
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //set current view
            SetContentView(Resource.Layout.inward_access_number_layout);

            CustomActionBar customActionBar = new CustomActionBar(this, Resource.String.inward_access_number, Resource.Drawable.icon, null, 0, null);

            //get references of child objects
            ListView listView = FindViewById<ListView>(Resource.Id.inwardAccessNumberlistView);

            //get referance of page mediator
            blPbxDirectory = (BlPbxDirectory)SharedObjects.PbxDirectory;

            //load page.
            blPbxDirectory.AddInwardAccessView(this);

            // The adapter keeps the list Numbers refers to at this moment. Assigning Numbers a new
            // list later does not reach the adapter.
            listView.Adapter = new PbxInwardAccessNumberAdapter(Numbers, this);
        }

        #endregion
    }
}
