/*
 * Supplies the rows of a side menu list from a list of MainMenu entries, inflating the MenuList
 * layout for each row and styling it by the entry's view id. GetView stores that id in the row's
 * Tag and compares it with string resources to pick one of three looks: a plain style for three
 * named entries, a blue header style for the MyEventId entry, and a default style whose background
 * follows the entry's isSelected flag. Rows may be recycled, so each branch sets every property
 * the other branches change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics;
using System.Resources;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  /// <summary>
  /// Items are read straight from the list given to the constructor, so changes to that list appear
  /// only after the adapter is told its data changed.
  /// </summary>
  public class MenuAdapter : BaseAdapter<MainMenu>
  {
    List<MainMenu> list;
    Activity context;

    public MenuAdapter(Activity context, List<MainMenu> list)
    {
      this.list = list;
      this.context = context;
    }

    /// <summary>
    /// The id is simply the position, so it does not stay with an entry if entries are reordered.
    /// </summary>
    public override long GetItemId(int position)
    {
      return position;
    }

    public override MainMenu this[int position]
    {
      get
      {
        return this.list[position];
      }
    }

    public override int Count
    {
      get
      {
        return this.list.Count;
      }
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
          {
            MainMenu menu = this.list[position];
            View view = convertView;

            if (view == null)
            {
              view = this.context.LayoutInflater.Inflate(Resource.Layout.MenuList, null);
            }

            // The comparisons below read Tag back with ToString, so an entry's ViewId must match
            // the resource string text exactly to get a special style.
            view.Tag = menu.ViewId;

            view.FindViewById<TextView>(Resource.Id.MenuListHeading).Text = menu.Heading;
            view.FindViewById<ImageView>(Resource.Id.MenuListImage).SetImageResource(menu.imageId);
        
            // Entries matching any of these three ids get a white background, black normal font at
            // 16 dip, 40 px left padding and a visible icon.
            if (view.Tag.ToString() == this.context.GetString(Resource.String.MyBusinessEventId) ||
                view.Tag.ToString() == this.context.GetString(Resource.String.MySchedulingAssistantId) ||
                view.Tag.ToString() == this.context.GetString(Resource.String.AboutId))
            {
              view.FindViewById<RelativeLayout>(Resource.Id.MenuListLobby).SetBackgroundColor(Color.White);
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetTextColor(Color.Black);
              CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.MenuListHeading));
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetTextSize(global::Android.Util.ComplexUnitType.Dip, 16);
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetPadding(40, 0, 0, 0);
              view.FindViewById<ImageView>(Resource.Id.MenuListImage).Visibility = ViewStates.Visible;
            }
            else if (view.Tag.ToString() == this.context.GetString(Resource.String.MyEventId))
            {
              // The MyEventId entry is drawn as a header: white bold 16 dip text on the blue
              // Rgb(25, 170, 248) background, 40 px left padding and the icon removed with Gone,
              // so it takes no space.
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetTextColor(Color.White);
              CustomisePropertyOfControl.SetCustomiseBoldFont(view.FindViewById<TextView>(Resource.Id.MenuListHeading));
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetTextSize(global::Android.Util.ComplexUnitType.Dip, 16);
              view.FindViewById<RelativeLayout>(Resource.Id.MenuListLobby).SetBackgroundColor(Color.Rgb(25, 170, 248));
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetPadding(40, 0, 0, 0);
              view.FindViewById<ImageView>(Resource.Id.MenuListImage).Visibility = ViewStates.Gone;
            }
            else
            {
              // Every other entry is light gray when selected and white otherwise, with black
              // normal 14 dip text, no padding and the icon shown again, which undoes anything a
              // recycled header row had set.
              if (menu.isSelected)
              {
                view.FindViewById<RelativeLayout>(Resource.Id.MenuListLobby).SetBackgroundColor(Color.LightGray);
              }
              else
              {
                view.FindViewById<RelativeLayout>(Resource.Id.MenuListLobby).SetBackgroundColor(Color.White);
              }

              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetTextColor(Color.Black);
              CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.MenuListHeading));
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetTextSize(global::Android.Util.ComplexUnitType.Dip, 14);
              view.FindViewById<TextView>(Resource.Id.MenuListHeading).SetPadding(0, 0, 0, 0);
              view.FindViewById<ImageView>(Resource.Id.MenuListImage).Visibility = ViewStates.Visible;
            }

            return view;
          }
      }
}
