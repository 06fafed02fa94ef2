namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    using System;
    using System.Collections.Generic;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Runtime;
    using global::Android.Views;
    using global::Android.Widget;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.Mobile.Apps.Android;

    /// <summary>
    /// Represents sip account inward numbers view in Android
    /// </summary>
    [Activity(Label = "PbxSipAccountInwardNumber", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class PbxSipAccountInwardNumber : Activity, IViewInwardAccessNumber
    {
        /// <summary>
        /// Modal view responsible to provide data to this view
        /// </summary>
        private BlUserSipDetail blUserSipDetail;

        /// <summary>
        /// Gets or sets the numbers.
        /// </summary>
        /// <value>The numbers.</value>
        public List<string> Numbers
        {
            get;
            set;
        }

        /// <summary>
        /// Shows the detail.
        /// </summary>
        public void ShowDetail()
        {
        }

        /// <summary>
        /// Called when [create].
        /// </summary>
        /// <param name="savedInstanceState">The saved instance state.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.PbxSipAccountInwardNumber);

            // Customized action bar with title, refresh, add buttons.
            CustomActionBar actionbar = new CustomActionBar(this, Resource.String.PbxInwardAccessNumberTitle, Resource.Drawable.Home, null, 0);

            // Find view controls
            ListView numbersList = FindViewById<ListView>(Resource.Id.numbersList);
            // Unlike the password screen, the shared slot is left set here, so the same business
            // object stays reachable after this screen opens.
            blUserSipDetail = (BlUserSipDetail)SharedObjects.SipDetail;
            // Registering the view is expected to fill Numbers; the adapter is built afterwards
            // and receives the list as it is at that moment.
            this.blUserSipDetail.AddInwardAccessView(this);
            numbersList.Adapter = new PbxInwardAccessNumberAdapter(this.Numbers, this);
        }
    }
}
