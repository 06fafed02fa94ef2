/*
 * List adapter for preference rows. Each row shows a heading, a subheading, an optional status
 * icon and a checkbox. Ticking a checkbox writes the new state into the shared list and calls the
 * add/remove delegate with that row's index. The row index lives in the checkbox Tag and is
 * refreshed on every bind, so a recycled row reports the row it currently shows. On the tab whose
 * name matches the tabTwo string, the checkbox of row 3 is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class PbxPreferenceAdapter : BaseAdapter<SettingsModel>
    {
        /// <summary>
        /// Held by reference, so Status changes made by the click handler are visible to whoever
        /// owns the list.
        /// </summary>
        List<SettingsModel> PbxPreferenceSetting;
        Activity context;
        /// <summary>
        /// Called with the row index after each checkbox tap, once that row's Status has been
        /// updated.
        /// </summary>
        PbxPreferenceAddRemoveView addRemoveView;
        /// <summary>
        /// Compared with the tabTwo string in GetView to decide whether row 3 keeps its checkbox.
        /// </summary>
        string CurrentSelectedTab;

        public PbxPreferenceAdapter(Activity context, List<SettingsModel> PbxPreferenceSetting, string CurrentSelectedTab, PbxPreferenceAddRemoveView addRemoveView)
        {
            this.context = context;
            this.PbxPreferenceSetting = PbxPreferenceSetting;
            this.addRemoveView = addRemoveView;
            this.CurrentSelectedTab = CurrentSelectedTab;
        }

        public override int Count
        {
            get { return PbxPreferenceSetting.Count(); }
        }

        public override SettingsModel this[int position]
        {
            get { return PbxPreferenceSetting[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            SettingsModel s = PbxPreferenceSetting[position];
            View view = convertView;

            TextView heading;
            TextView subHeading;
            CheckBox isDefault;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.simple_pbxpreference_row, null);
                heading = view.FindViewById<TextView> (Resource.Id.Heading);
                subHeading = view.FindViewById<TextView> (Resource.Id.SubHeading);
                isDefault = view.FindViewById<CheckBox> (Resource.Id.isDefault);
                // The click handler reads the index from Tag rather than capturing position,
                // because the same view is later reused for other rows.
                isDefault.Tag = position;
                var statusIcon = view.FindViewById<ImageView> (Resource.Id.statusIcon);
               
                // The handler is attached only when the view is first inflated, so a recycled view
                // never ends up with two handlers.
                isDefault.Click += delegate {
                    PbxPreferenceSetting[(int)isDefault.Tag].Status = isDefault.Checked;
                    addRemoveView (((int)isDefault.Tag));
                };
            }
            else
            {
                heading = view.FindViewById<TextView>(Resource.Id.Heading);
                subHeading = view.FindViewById<TextView>(Resource.Id.SubHeading);
                isDefault = view.FindViewById<CheckBox>(Resource.Id.isDefault);
                // Retargets the existing click handler to the row now being bound.
                isDefault.Tag = position;
                var statusIcon = view.FindViewById<ImageView>(Resource.Id.statusIcon);
               
            }

            var status = view.FindViewById<ImageView>(Resource.Id.statusIcon);
            // An ImageId of 0 means the row has no icon; Gone also removes the space the icon
            // would take.
            if(s.ImageId == 0)
            {
                status.Visibility = ViewStates.Gone;
            }
            else
            {
                status.Visibility = ViewStates.Visible;
                status.SetImageResource(s.ImageId);
            }
            if (CurrentSelectedTab == context.GetString (Resource.String.tabTwo)) {
                // Invisible rather than Gone keeps the row's layout aligned with the rows that
                // still show a checkbox.
                if ((int)isDefault.Tag == 3) {
                    isDefault.Visibility = ViewStates.Invisible;
                } else {
                    isDefault.Visibility = ViewStates.Visible;
                }
            }
            heading.Text = s.Heading;

            subHeading.Text = s.SubHeading;

            // Setting Checked from code does not raise Click, so binding does not write Status
            // back or call the delegate.
            isDefault.Checked = s.Status;
			
			CustomisePropertyOfControl.SetCustomiseNormalFont (heading);
			CustomisePropertyOfControl.SetCustomiseNormalFont (subHeading);

            return view;
        }
    }
}
