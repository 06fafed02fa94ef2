/*
 * Binds preference rows to a list and writes checkbox changes back into the shared SettingsModel
 * list; each row has a heading, a subheading, an optional right-hand image and a checkbox. A click
 * handler is attached only when a row is first inflated. The handler reads the row's current
 * position from the checkbox Tag, which every GetView refreshes, so recycled rows update the right
 * item. After each click the owner learns which position was touched through addRemoveView. The
 * first row, when it carries the recording heading, needs extra confirmation before it can be
 * switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Content.PM;
using Android.Support.V4.Content;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class ConferencePreferenceAdapter : BaseAdapter<SettingsModel>
    {
        List<SettingsModel> ConfePreferenceSetting;
        Activity context;
        /// <summary>
        /// Callback that gets the clicked position after every checkbox click, whichever branch the
        /// click takes.
        /// </summary>
        Action<int> addRemoveView;
        /// <summary>
        /// Title of the tab the list belongs to; it is compared with the preference title to decide
        /// whether the login row shows a checkbox.
        /// </summary>
        string CurrentSelectedTab;

        public ConferencePreferenceAdapter(Activity context, List<SettingsModel> ConfePreferenceSetting, string CurrentSelectedTab, Action<int> addRemoveView)
        {
            this.context = context;
            this.ConfePreferenceSetting = ConfePreferenceSetting;
            this.addRemoveView = addRemoveView;
            this.CurrentSelectedTab = CurrentSelectedTab;
        }

        public override int Count
        {
            get
            {
                // LINQ Count over the list, which gives the same number as the list's own Count.
                return ConfePreferenceSetting.Count();
            }
        }

        public override SettingsModel this[int position]
        {
            get { return ConfePreferenceSetting[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            CheckBox status;
            SettingsModel Preference = ConfePreferenceSetting[position];

            View view = convertView;
            TextView heading;
            TextView subheading;
            ImageView rightImage;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ConfPreferenceRow, null);
                heading = view.FindViewById<TextView>(Resource.Id.confpre_heading);
                subheading = view.FindViewById<TextView>(Resource.Id.confpre_subheading);
                status = view.FindViewById<CheckBox>(Resource.Id.confpre_Checkbox);
                // Tag holds the position this row currently shows, and the handler reads Tag
                // rather than the captured position so that recycling stays correct.
                status.Tag = position;
                rightImage = view.FindViewById<ImageView>(Resource.Id.confpre_rightImg);
                status.Click += delegate
                {
                    int selectedPostion = (int)status.Tag;

                    // Special case: position 0, currently off, and headed with the recording
                    // string. Turning that row off, or clicking any other row, goes to the plain
                    // copy in the outer else branch.
                    if (selectedPostion == 0 && (ConfePreferenceSetting[selectedPostion].Status == false) && ConfePreferenceSetting[selectedPostion].Heading == context.GetString(Resource.String.recording_block))
                    {
                        // On Android 6 and above this row can only be switched on once
                        // ReadContacts is granted; without that permission a message is shown, the
                        // box is unchecked again and Status stays false.
                        if (AndroidPermission.IsMarshmallowOrAbove())
                        {
                            var permissionReadState = ContextCompat.CheckSelfPermission(context, global::Android.Manifest.Permission.ReadContacts);
                            if (permissionReadState != Permission.Granted)
                            {
                                SelvabexDialogBox.Show(context, context.GetString(Resource.String.cancel_edit_read_permission), null, null, null);
                                status.Checked = false;
                            }
                            else
                            {
                                // With the permission held, a disclaimer is shown. The first
                                // callback stores the checkbox state in the model, and the second
                                // unchecks the box so the model stays false.
                                SelvabexDialogBox.Show(context, context.GetString(Resource.String.disclaimer_Text_Recording), null, () =>
                                    {
                                        ConfePreferenceSetting[(int)status.Tag].Status = status.Checked;
                                    }, () =>
                                    {
                                        status.Checked = false;
                                    });
                            }
                        }
                        else
                        {
                            // Below Android 6 there is no runtime permission check, so the same
                            // disclaimer flow runs directly.
                            SelvabexDialogBox.Show(context, context.GetString(Resource.String.disclaimer_Text_Recording), null, () =>
                            {
                                ConfePreferenceSetting[(int)status.Tag].Status = status.Checked;
                            }, () =>
                            {
                                status.Checked = false;
                            });
                        }
                    }
                    else
                    {
                        // Every other click copies the checkbox state straight into the model.
                        ConfePreferenceSetting[(int)status.Tag].Status = status.Checked;
                    }
                    addRemoveView(selectedPostion);
                };
            }
            else
            {
                heading = view.FindViewById<TextView>(Resource.Id.confpre_heading);
                subheading = view.FindViewById<TextView>(Resource.Id.confpre_subheading);
                status = view.FindViewById<CheckBox>(Resource.Id.confpre_Checkbox);
                // For a recycled row only the lookups and the Tag are redone; no second handler is
                // attached, so one tap never fires twice.
                status.Tag = position;
                rightImage = view.FindViewById<ImageView>(Resource.Id.confpre_rightImg);
            }

            // An ImageId of 0 means the row has no image, and Gone also removes the space the
            // image would take.
            if (Preference.ImageId == 0)
            {
                rightImage.Visibility = ViewStates.Gone;
            }
            else
            {
                rightImage.Visibility = ViewStates.Visible;
                rightImage.SetImageResource(Preference.ImageId);
            }

            // On the preference tab the login row hides its checkbox; Invisible keeps the space so
            // the text lines up with the other rows.
            if (CurrentSelectedTab == context.GetString(Resource.String.preferenceTitle) && Preference.Heading == context.GetString(Resource.String.prompt_login))
            {
                status.Visibility = ViewStates.Invisible;
            }
            else
            {
                status.Visibility = ViewStates.Visible;
            }

            // The row view carries its heading as its tag.
            view.Tag = Preference.Heading;
            heading.Text = Preference.Heading;
            subheading.Text = Preference.SubHeading;
            // Checked is set from the model on every bind so a recycled row never shows its
            // previous item's state; setting Checked in code does not raise Click.
            status.Checked = Preference.Status;
            CustomisePropertyOfControl.SetCustomiseNormalFont(heading);
            CustomisePropertyOfControl.SetCustomiseNormalFont(subheading);
            return view;
        }
    }
}
