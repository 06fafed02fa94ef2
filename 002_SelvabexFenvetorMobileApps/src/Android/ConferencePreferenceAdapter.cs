/*
 * Binds SettingsModel rows to checkbox list items for ConferencePreference and handles taps on the
 * checkboxes themselves. The adapter works on the activity's own list, so status changes made here
 * are what saveUserPreference later reads. After each checkbox click it calls the supplied
 * addRemoveView delegate, so the activity can insert or remove the reminder-time row. Row
 * enabling, greying and checkbox visibility depend on the tab label the adapter was built with and
 * on the roll-call row at index 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    class ConferencePreferenceAdapter : BaseAdapter<SettingsModel>
    {
        /// <summary>
        /// This is the same list instance the activity holds, so inserts and removals made there
        /// show up here after NotifyDataSetChanged.
        /// </summary>
        List<SettingsModel> ConfePreferenceSetting;
        Activity context;
        ConferencePreferenceAddRemoveView addRemoveView;
        /// <summary>
        /// Fixed at construction; the activity builds a new adapter whenever the tab changes.
        /// </summary>
        string CurrentSelectedTab;

        public ConferencePreferenceAdapter(Activity context, List<SettingsModel> ConfePreferenceSetting, string CurrentSelectedTab, ConferencePreferenceAddRemoveView addRemoveView) : 
            base()
        {
            this.context = context;
            this.ConfePreferenceSetting = ConfePreferenceSetting;
            this.addRemoveView = addRemoveView;
            this.CurrentSelectedTab = CurrentSelectedTab;
        }
        public override int Count
        {
            get { return ConfePreferenceSetting.Count(); }
        }
        public override SettingsModel this[int position]
        {
            get { return ConfePreferenceSetting[position]; }
        }

        /// <summary>
        /// On the general tab, rows 3 and 4 are disabled while roll call (row 2) is off, so the
        /// ListView won't deliver item clicks for them.
        /// </summary>
        public override bool IsEnabled(int position)
        {               
            if (CurrentSelectedTab==context.GetString(Resource.String.settingsTab1Label))
            {
                if (!ConfePreferenceSetting[2].Status)
                {
                    if (position==3 || position == 4)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Reuses convertView when given and rebinds every visual property on each call, because a
        /// recycled view still carries the previous row's state.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            CheckBox status;
            TextView Heading, SubHeading;
            ImageView imageView;
            SettingsModel item = ConfePreferenceSetting[position];
            if (view == null) // no view to re-use, create new
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ConferencePreferenceSettingAdapter, null);
                Heading = view.FindViewById<TextView>(Resource.Id.confPreferenceHeading);
                SubHeading = view.FindViewById<TextView>(Resource.Id.confPreferenceSubHeading);
                status = view.FindViewById<CheckBox>(Resource.Id.confPreferenceCheckBoxStatus);
                // Tag is reset on every bind, and the click handler reads it at click time, so a
                // recycled view always acts on the row it currently shows.
                status.Tag = position;

                imageView = view.FindViewById<ImageView>(Resource.Id.conPreferenceImageView);
                // Attached once per inflated view only, because reused views skip this branch;
                // attaching in both branches would stack handlers.
                status.Click += (sender,e) =>
                    {
                        int index = (int)status.Tag;
                        // The heading test keeps row 0 of the mail tab, which is a different
                        // setting, out of the contacts-permission path. Only a box going from off
                        // to on enters that path.
                        if (index == 0 && !ConfePreferenceSetting[index].Status && ConfePreferenceSetting[index].Heading==context.GetString(Resource.String.SyncContacts))
                        {

                            if (Utility.AndroidPermission.IsMarshmallowOrAbove())
                            {
                                if (ContextCompat.CheckSelfPermission(context, global::Android.Manifest.Permission.ReadContacts) != global::Android.Content.PM.Permission.Granted)
                                {
                                    SelvabexDialogBox.Show(context, context.GetString(Resource.String.SyncContactPermissionMessage), null);
                                    status.Checked = false;
                                }
                                else
                                {
                                    SelvabexDialogBox.Show(context, context.GetString(Resource.String.SyncContactPermissionAlertMessage), null, () =>
                            {
                                // On confirm, the row is stored as on. On
                                // cancel it is unchecked, and the stored state stays off.
                                ConfePreferenceSetting[index].Status = true;
                                NotifyDataSetChanged();
                            }, () =>
                            {
                                status.Checked = false; ;
                                return;
                            });
                                }
                            }
                            else
                            {
                                SelvabexDialogBox.Show(context, context.GetString(Resource.String.SyncContactPermissionAlertMessage), null, () =>
                            {
                                ConfePreferenceSetting[index].Status = true;
                                NotifyDataSetChanged();
                            }, () =>
                               {
                                   status.Checked = false; ;
                                   return;
                               });
                            }
                            
                        }
                        
                        else
                        {
                            // For all other boxes, Status takes the box's new checked state.
                            ConfePreferenceSetting[(int)status.Tag].Status = status.Checked;
                        }

                        // Same cascade as the activity's row click: unchecking roll call clears
                        // rows 3 and 4.
                        if (CurrentSelectedTab == context.GetString(Resource.String.settingsTab1Label) && ConfePreferenceSetting[index].Heading == context.GetString(Resource.String.RollCall))
                        {
                            if (!ConfePreferenceSetting[index].Status)
                            {
                                ConfePreferenceSetting[3].Status = false;
                                ConfePreferenceSetting[4].Status = false;
                            }
                        }
                        NotifyDataSetChanged();
                        // The activity acts on this only for index 6 on the mail tab.
                        addRemoveView(index);
                    };

            }
            else
            {
                
                Heading = view.FindViewById<TextView>(Resource.Id.confPreferenceHeading);
                SubHeading = view.FindViewById<TextView>(Resource.Id.confPreferenceSubHeading);
                status = view.FindViewById<CheckBox>(Resource.Id.confPreferenceCheckBoxStatus);
                status.Tag = position;

                imageView = view.FindViewById<ImageView>(Resource.Id.conPreferenceImageView);
            }

            // ImageId 0 means no image, and the view is removed from layout. In the activity only
            // the reminder-time row sets an image.
            if (item.ImageId == 0)
                imageView.Visibility = ViewStates.Gone;
            else
            {
                imageView.Visibility = ViewStates.Visible;
                imageView.SetImageResource(item.ImageId);
            }

            if (CurrentSelectedTab == context.GetString(Resource.String.settingsTab2Label))
            {
                if (item.Heading==context.GetString(Resource.String.ReminderBeforeMins))
                {
                    // Invisible rather than Gone keeps the row's layout width for the
                    // reminder-time row.
                    status.Visibility = ViewStates.Invisible;
                }
                else{
                    status.Visibility = ViewStates.Visible;
                }
                    
            }
            else
            {
                // While roll call is off, rows 3 and 4 get a grey background and a disabled box.
                // Every other case resets to white and enabled, undoing recycled state.
                if (!ConfePreferenceSetting[2].Status)
                {
                    if (position == 3 || position == 4)
                    {
                        view.SetBackgroundColor(Color.ParseColor("#dedede"));
                        status.Enabled = false;                      
                    }
                    else
                    {
                        view.SetBackgroundColor(Color.White);
                        status.Enabled = true;
                    }
                }
                else
                {
                    view.SetBackgroundColor(Color.White);
                    status.Enabled = true;
                }
            }
            

            Heading.Text = item.Heading;
            SubHeading.Text = item.SubHeading;
            // Setting Checked here rebinds from the model without raising the Click handler.
            status.Checked = item.Status;
            CustomisePropertyOfControl.SetCustomiseNormalFont(Heading);
            CustomisePropertyOfControl.SetCustomiseNormalFont(SubHeading);
            return view;
        }
    }
}
