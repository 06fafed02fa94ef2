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
    using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;

    /// <summary>
    /// Represents ACD queue detail view in Android
    /// </summary>
    [Activity(Label = "PbxAcdQueqeDetail", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class PbxAcdQueqeDetail : Activity, IViewAcdDetail
    {
        /// <summary>
        /// View for list
        /// </summary>
        List<DetailConferenceList> AcdQueqeDetail;

        /// <summary>
        /// Find view
        /// </summary>
        ListView pbxAcdQueqeDetailListview;

        /// <summary>
        /// User Acd view providing data to this view
        /// </summary>
        BlUserAcd blUserAcd;

        /// <summary>
        /// Gets or sets a value indicating whether [agent login required].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [agent login required]; otherwise, <c>false</c>.
        /// </value>
        public bool AgentLoginRequired
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the acd id.
        /// </summary>
        /// <value>The acd id.</value>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether online.
        /// </summary>
        /// <value><c>true</c> if online; otherwise, <c>false</c>.</value>
        public bool Online
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the acd code.
        /// </summary>
        /// <value>The acd code.</value>
        public string AcdCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the online time.
        /// </summary>
        /// <value>The online time.</value>
        public DateTime OnlineTime
        {
            get;
            set;
        }

        /// <summary>
        /// Called when [create].
        /// </summary>
        /// <param name="savedInstanceState">The saved instance state.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.PbxAcdQueqeDetail);

            // Customized action bar with title, refresh, add buttons.
            CustomActionBar actionbar = new CustomActionBar(this, Resource.String.PbxAcdQueqeDetailTitle, Resource.Drawable.Home, null, 0);
            pbxAcdQueqeDetailListview = FindViewById<ListView>(Resource.Id.pbxAcdQueqeDetailListview);
            // The business object is handed over through a shared static slot and the slot is
            // cleared at once, so each hand-off opens exactly one screen; a second start without a
            // fresh hand-off finds null and fails on the next line.
            blUserAcd = (BlUserAcd)SharedObjects.AcdQueqeDetail;
            SharedObjects.AcdQueqeDetail = null;

            // Registering the view is expected to fill Online, OnlineTime, AgentLoginRequired and
            // AcdCode before the rows below read them; moving this after the list is built would
            // show default values.
            blUserAcd.AddViewAcdDetailView(this);
            // The rows are built once from the current property values, so later changes to those
            // properties do not reach the screen unless the list is rebuilt.
            AcdQueqeDetail = new List<DetailConferenceList>
            {
                new DetailConferenceList
                {
                    // Four fixed rows in display order: status, last online time, agent login
                    // requirement and code.
                    Heading = GetString(Resource.String.PbxAcdQueqeDetailStatus),
                    subHeading = Online ? GetString(Resource.String.PbxAcdQueqeDetailOnline) : GetString(Resource.String.PbxAcdQueqeDetailOffline)
                },
                new DetailConferenceList
                {
                    Heading = GetString(Resource.String.PbxAcdQueqeDetailOnlineAttemptedTime),
                    subHeading = (OnlineTime.CompareTo(new DateTime(1, 1, 1)) == 1) ? Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetFormatedDateTime(OnlineTime) : string.Empty
                },
                new DetailConferenceList
                {
                    Heading = GetString(Resource.String.PbxAcdQueqeDetailAgentLoginRequirement),
                    subHeading = AgentLoginRequired ?  GetString(Resource.String.PbxAcdQueqeDetailRequired) : GetString(Resource.String.PbxAcdQueqeDetailNotRequired),
                },
                new DetailConferenceList
                {
                    Heading = GetString(Resource.String.PbxAcdQueqeDetailCode),
                    subHeading = string.IsNullOrWhiteSpace(AcdCode) ? GetString(Resource.String.PbxAcdQueqeDetailNoCode) : AcdCode,
                }
            };
            // Setting the adapter last ensures it gets the fully built list.
            pbxAcdQueqeDetailListview.Adapter = new PbxAcdQueqeDetailAdapter(this, AcdQueqeDetail);
        }
    }

    /// <summary>
    /// Represents adapter for PbxAcdQueqeDetail
    /// </summary>
    public class PbxAcdQueqeDetailAdapter : BaseAdapter<DetailConferenceList>
    {
        // List of detail rows
        private List<DetailConferenceList> list;

        // Store context of this Activity
        private Activity context;

        /// <summary>
        /// Initializes a new instance of the <see cref="PbxAcdQueqeDetailAdapter" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="list">The list.</param>
        public PbxAcdQueqeDetailAdapter(Activity context, List<DetailConferenceList> list)
        {
            this.list = list;
            this.context = context;
        }

        /// <summary>
        /// Gets the item id.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns>Returns item id</returns>
        public override long GetItemId(int position)
        {
            // Rows have no identity of their own, so the position serves as the id.
            return position;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// Gets the <see cref="DetailConferenceList"/> at the specified position.
        /// </summary>
        /// <value />
        public override DetailConferenceList this[int position]
        {
            get { return list[position]; }
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="convertView">The convert view.</param>
        /// <param name="parent">The parent.</param>
        /// <returns>Returns view</returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Get our object for position
            DetailConferenceList p = list[position];
            // A recycled row view is reused when the list offers one, and a new one is inflated
            // only when it does not.
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.pbxAcdQueqeDetailListviewRow, null);
            }

            // Both texts are set on every call, because a recycled view still shows the previous
            // row's values.
            view.FindViewById<TextView>(Resource.Id.pbxAcdQueqeDetailHeading).Text = p.Heading;
            view.FindViewById<TextView>(Resource.Id.pbxAcdQueqeDetailsubHeading).Text = p.subHeading;
            // The font is applied on each bind as well, which also covers freshly inflated rows.
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.pbxAcdQueqeDetailHeading));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.pbxAcdQueqeDetailsubHeading));

            return view;
        }
    }
}
