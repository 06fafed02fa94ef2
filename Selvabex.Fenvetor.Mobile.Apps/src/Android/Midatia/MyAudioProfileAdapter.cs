/*
 * Lists audio profiles with name and phone number, each row carrying an icon that opens a popup
 * menu with edit and delete items. A chosen item hands the profile at the tapped row to the
 * BlAudioProfileDashboard given to the constructor. The click handler is attached only when a row
 * is first inflated; on reuse only the icon's Tag is updated, and the handler reads the row index
 * from that Tag, so it follows the row's current position. The fields isMenuOpen and currentRow
 * are shared by all rows.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Android.Views;
using Android.App;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  public class MyAudioProfileAdapter : BaseAdapter<EnAudioProfile>
  {
    private BlAudioProfileDashboard blAudioProfileDashboard;
    private List<EnAudioProfile> list;
    private Activity context;
    /// <summary>
    /// True while no popup from this adapter is showing; it is set false after Show and back to
    /// true by the dismiss handler, so a tap while a popup is up does not show a second one.
    /// </summary>
    private bool isMenuOpen = true;
    /// <summary>
    /// Row index of the last tapped icon, or -1 once a menu choice has been handled.
    /// </summary>
    private int currentRow = -1;

    public MyAudioProfileAdapter(Activity context, List<EnAudioProfile> list, BlAudioProfileDashboard blAudioProfileDashboard)
    {
      this.list = list;
      this.context = context;
      this.blAudioProfileDashboard = blAudioProfileDashboard;
    }

    public override long GetItemId(int position)
    {
      return position;
    }

    public override EnAudioProfile this[int position]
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
      EnAudioProfile audioProfile = this.list[position];
      View view = convertView;

      if (view == null)
      {
        view = this.context.LayoutInflater.Inflate(Resource.Layout.MyAudioProfileList, null);
        view.FindViewById<TextView>(Resource.Id.MyAudioProfileName).Text = audioProfile.Name;
        view.FindViewById<TextView>(Resource.Id.MyAudioProfileNumber).Text = audioProfile.Phone;
        ImageView menuMore = view.FindViewById<ImageView>(Resource.Id.MyAudioProfileImage);
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.MyAudioProfileName));
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.MyAudioProfileNumber));
        // The Tag holds the position boxed as an int; the click handler casts it back, so it has
        // to stay an int.
        menuMore.Tag = position;
        menuMore.Click += (sender,e) =>
        {
          this.currentRow = (int)((ImageView)sender).Tag;
          // A popup is created on every tap, but it is only inflated and shown when no other popup
          // is open; the dismiss and item handlers are attached to it either way.
          PopupMenu popupMenu = new PopupMenu(this.context, menuMore);
          if (this.isMenuOpen == true)
          {
            popupMenu.Inflate(Resource.Menu.MyAudioProfileMenu);
            // Each item title is wrapped in a black ForegroundColorSpan covering its whole length,
            // so the text is black whatever colour the popup theme uses.
            for (int i = 0; i < popupMenu.Menu.Size(); i++)
            {
              IMenuItem menuItem = popupMenu.Menu.GetItem(i);
              SpannableString spanString = new SpannableString(menuItem.TitleFormatted);
              spanString.SetSpan(new ForegroundColorSpan(Color.Black), 0, spanString.Length(), 0);
              menuItem.SetTitle(spanString);
            }
            popupMenu.Show();
            this.isMenuOpen = false;
          }
          popupMenu.DismissEvent += (object c, PopupMenu.DismissEventArgs p) => { this.isMenuOpen = true; };
          popupMenu.MenuItemClick += new System.EventHandler<PopupMenu.MenuItemClickEventArgs>((senderr, ee) =>
          {
            // Both items look up the profile at currentRow and then reset it to -1, so a second
            // item event for the same tap does nothing.
            if (this.currentRow != -1)
              switch (ee.Item.ItemId)
              {
                case Resource.Id.MyAudioProfileEditMenu:
                  this.blAudioProfileDashboard.AskToShowEditAudioProfile(this.list[this.currentRow]);
                  this.currentRow = -1;
                  break;
                case Resource.Id.MyAudioProfileDeleteMenu:
                  this.blAudioProfileDashboard.AskToJoin(this.list[this.currentRow]);
                  this.currentRow = -1;
                  break;
              }
          });
        };
      }
      else
      {
        // A recycled row keeps the click handler from its first inflation, so only the texts,
        // fonts and the Tag holding the new position are refreshed here.
        view.FindViewById<TextView>(Resource.Id.MyAudioProfileName).Text = audioProfile.Name;
        view.FindViewById<TextView>(Resource.Id.MyAudioProfileNumber).Text = audioProfile.Phone;
        ImageView menuMore = view.FindViewById<ImageView>(Resource.Id.MyAudioProfileImage);
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.MyAudioProfileName));
        CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.MyAudioProfileNumber));
        menuMore.Tag = position;
      }
      return view;
    }

  }
}
