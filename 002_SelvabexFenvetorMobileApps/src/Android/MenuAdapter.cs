/*
 * Adapter for the navigation menu, drawing each MainMenu entry as an icon and a heading. Each row
 * is tagged with its ViewId, and its style is chosen by comparing that tag with string resources.
 * Certain header-like rows get a white background and larger inset text. The sign-out row gets
 * bold white text on a coloured band and no icon. All other rows show their selection state
 * through the background colour.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Android.Graphics;
using Android.Content.Res;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class MenuAdapter : BaseAdapter<MainMenu>
    {
        List<MainMenu> list;
        Activity context;

        public MenuAdapter(Activity context, List<MainMenu> list)
        {
            this.list = list;
            this.context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override MainMenu this[int position]
        {
            get { return list[position]; }
        }

        public override int Count
        {
            get { return list.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = list[position];
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.navitem, null);
            }
            // Every comparison below uses Tag.ToString(), so an entry is matched only when its
            // ViewId text equals the resource string exactly.
            view.Tag = item.ViewId;
            view.FindViewById<TextView>(Resource.Id.heading).Text = item.Heading;
            view.FindViewById<ImageView>(Resource.Id.icon).SetImageResource(item.imageId);

            // These three ids share the header style: 16dip black text with a 40-pixel left inset
            // on a white background, whatever their selection state.
            if (view.Tag.ToString() == context.GetString(Resource.String.textCloudManagerServiceHeaderID) || view.Tag.ToString() == context.GetString(Resource.String.textWelcomeMessage) || view.Tag.ToString() == context.GetString(Resource.String.textExitConference))
            {
                view.FindViewById<RelativeLayout>(Resource.Id.RelativeBackGround).SetBackgroundColor(Color.White);
                view.FindViewById<TextView>(Resource.Id.heading).SetTextColor(Color.Black);
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.heading));
                view.FindViewById<TextView>(Resource.Id.heading).SetTextSize(global::Android.Util.ComplexUnitType.Dip, 16);
                view.FindViewById<TextView>(Resource.Id.heading).SetPadding(40, 0, 0, 0);
                view.FindViewById<ImageView>(Resource.Id.icon).Visibility = ViewStates.Visible;
            }
            else if (view.Tag.ToString() == context.GetString(Resource.String.prompt_sign_out))
            {
                view.FindViewById<TextView>(Resource.Id.heading).SetTextColor(Color.White);
                CustomisePropertyOfControl.SetCustomiseBoldFont(view.FindViewById<TextView>(Resource.Id.heading));
                // The band colour depends on whether the CompanyName string resource equals one
                // particular literal; otherwise the band is black.
                if (context.GetString(Resource.String.CompanyName) == "Midatia")
                {
                    view.FindViewById<RelativeLayout>(Resource.Id.RelativeBackGround).SetBackgroundColor(Color.Rgb(25, 170, 248));
                }
                else
                {
                    view.FindViewById<RelativeLayout>(Resource.Id.RelativeBackGround).SetBackgroundColor(Color.Rgb(0, 0, 0));
                }
                view.FindViewById<TextView>(Resource.Id.heading).SetTextSize(global::Android.Util.ComplexUnitType.Dip, 16);
                view.FindViewById<TextView>(Resource.Id.heading).SetPadding(40, 0, 0, 0);
                view.FindViewById<ImageView>(Resource.Id.icon).Visibility = ViewStates.Gone;
            }
            else
            {

                // Each branch sets the background, colour, font, size, padding and icon
                // visibility, because convertView may come from a row styled by another branch.
                // For example, a recycled sign-out row with its icon gone gets the icon back here.
                if (item.isSelected)
                {
                    view.FindViewById<RelativeLayout>(Resource.Id.RelativeBackGround).SetBackgroundColor(Color.LightGray);
                }
                else
                {
                    view.FindViewById<RelativeLayout>(Resource.Id.RelativeBackGround).SetBackgroundColor(Color.White);
                }

                view.FindViewById<TextView>(Resource.Id.heading).SetTextColor(Color.Black);
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.heading));
                view.FindViewById<TextView>(Resource.Id.heading).SetTextSize(global::Android.Util.ComplexUnitType.Dip, 14);
                view.FindViewById<TextView>(Resource.Id.heading).SetPadding(0, 0, 0, 0);
                view.FindViewById<ImageView>(Resource.Id.icon).Visibility = ViewStates.Visible;
            }
            return view;
        }
    }
}
