/*
 * Binds settings entries to rows with a heading, a subheading and a checkbox, and lets a checkbox
 * tap flip the entry's Status directly. The list is shared by reference with its owner, so toggles
 * made here are visible to the owner without any callback.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class ConferenceSettingAdapter : BaseAdapter<SettingsModel>
    {
        Activity context;
        List<SettingsModel> conferenceSetting;

        public ConferenceSettingAdapter(Activity context, List<SettingsModel> conferenceSetting)
        {
            this.context = context;
            this.conferenceSetting = conferenceSetting;
        }

        public override SettingsModel this[int position]
        {
            get { return conferenceSetting[position]; }
        }

        public override int Count
        {
            get { return conferenceSetting.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            SettingsModel Preference = conferenceSetting[position];
            View view = convertView;

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ConfSettingRow_List, null);

                // The handler is attached once per inflated row and reads the position from the
                // Tag set on each bind, so a recycled row toggles the item it now shows.
                CheckBox checkBox = view.FindViewById<CheckBox>(Resource.Id.confsetting_Checkbox);
                checkBox.Click += delegate
                {
                    int selectedPosition = (int)checkBox.Tag;
                    // The box has already changed its own checked state by the time Click runs, so
                    // flipping Status keeps the model and the box in step; for example, false
                    // becomes true as the tick appears.
                    conferenceSetting[selectedPosition].Status = !conferenceSetting[selectedPosition].Status;
                };
            }

            // Checked and Tag are set on every bind, so recycled rows both show and act on the
            // current item.
            view.FindViewById<CheckBox>(Resource.Id.confsetting_Checkbox).Checked = Preference.Status;
            view.FindViewById<CheckBox>(Resource.Id.confsetting_Checkbox).Tag = position;
            view.FindViewById<TextView>(Resource.Id.confsetting_header).Text = Preference.Heading;
            view.FindViewById<TextView>(Resource.Id.confsetting_subheader).Text = Preference.SubHeading;
            // The image in this row layout is always hidden.
            view.FindViewById<ImageView>(Resource.Id.confsetting_image).Visibility = ViewStates.Gone;

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.confsetting_header));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.confsetting_subheader));

            return view;
        }
    }
}
