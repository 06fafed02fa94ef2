/*
 * Holds a bare activity that only loads the dashboard layout, and an adapter that lists conference
 * actions as icon and label tiles. The adapter builds a fixed list of seven actions in its
 * constructor and adds an eighth, Record, only when recording is allowed. GetView takes each tile
 * straight from that list by position. GetItem and GetItemId return no per-item data.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "ConferenceDashboard", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize )]
    public class ConferenceDashboard : Activity
    {
        /// <summary>
        /// Only sets the content view; no controls are looked up or wired here.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ConferenceDashboard);         
        }
    }

    /// <summary>
    /// Serves a list of Dashboard entries, each a display name and a drawable id, that is fixed
    /// once the constructor has run.
    /// </summary>
    class ConferenceDashboardAdapter : BaseAdapter
    {
        Activity context;
       List<Dashboard> ConfDashboardResources;

        /// <summary>
        /// Labels are resolved through context.GetString when the adapter is built, so they follow
        /// the device language at that moment.
        /// </summary>
        public ConferenceDashboardAdapter(Activity context, bool isRecordingDisallowed)
        {
            this.context = context;
            // The order here is the order on screen: positions 0 to 6 are add participant, end
            // conference, invite, end call, mute, play music and stop music.
            ConfDashboardResources = new List<Dashboard>
                                        {
                                            new Dashboard
                                                {
                                                    ImageResourceDisplayName = context.GetString(Resource.String.Add_Participant),
                                                    ImageResourceId = Resource.Drawable.ic_menu_add
                                                },
                                            new Dashboard
                                                {
                                                    ImageResourceDisplayName = context.GetString(Resource.String.End_Conference),
                                                    ImageResourceId = Resource.Drawable.ic_menu_close
                                                },
                                            new Dashboard
                                                {
                                                    ImageResourceDisplayName = context.GetString(Resource.String.Invite_To_Conference),
                                                    ImageResourceId = Resource.Drawable.ic_menu_share
                                                },                                                
                                            new Dashboard
                                                {
                                                    ImageResourceDisplayName = context.GetString(Resource.String.End_Call),
                                                    ImageResourceId = Resource.Drawable.ic_action_cancel
                                                },
                                            new Dashboard
                                                {
                                                    ImageResourceDisplayName = context.GetString(Resource.String.Mute),
                                                    ImageResourceId = Resource.Drawable.ic_action_mute
                                                },
                                            new Dashboard
                                                {
                                                    ImageResourceDisplayName = context.GetString(Resource.String.PlayMusic),
                                                    ImageResourceId = Resource.Drawable.sound
                                                },
                                            new Dashboard
                                                {
                                                    ImageResourceDisplayName = context.GetString(Resource.String.StopMusic),
                                                    ImageResourceId = Resource.Drawable.ic_menu_mute
                                                }
                                        };

            // Record is appended last, so with recording allowed it sits at position 7 and Count
            // is 8; otherwise Count is 7.
            if (isRecordingDisallowed == false)
            {
                ConfDashboardResources.Add(new Dashboard
                    {
                        ImageResourceDisplayName = context.GetString(Resource.String.Record),
                        ImageResourceId = Resource.Drawable.ic_action_record
                    });
            }
        }

        public override int Count
        {
            get { return ConfDashboardResources.Count; }
        }

        /// <summary>
        /// Returns null and the id below returns 0, so a caller must work from the position to know
        /// which tile was picked.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        /// <summary>
        /// Looks the entry up by position and binds its icon and label.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var confDashboardItemPanel = this.ConfDashboardResources[position];
            View view = convertView;
            // A recycled convertView is reused; the image and text are always reset, so no stale
            // tile content remains.
            if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.ConferenceDashboardItemPanel, null);
            view.FindViewById<ImageView>(Resource.Id.imgConfDashboardItem).SetImageResource(confDashboardItemPanel.ImageResourceId);
            view.FindViewById<TextView>(Resource.Id.txtConfDashboardItem).Text   = confDashboardItemPanel.ImageResourceDisplayName;
            // The font is set on each bind so recycled tiles keep it too.
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtConfDashboardItem));
            return view;
        }        
    }
}
