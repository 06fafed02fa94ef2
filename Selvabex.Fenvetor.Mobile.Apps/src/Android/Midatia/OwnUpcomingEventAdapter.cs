/*
 * Lists CalendarEvent items with their name and formatted start time, each row with an icon that
 * opens a popup for joining the conference or showing DTMF profiles. Both choices first pass the
 * event to the setcalendarEvent callback and then ask the BlUpcomingEvent to continue, so the
 * callback has to record the event the business object will work on. Joining runs through a
 * StatusDialog that fetches the details and reports errors. The click handler is attached only on
 * first inflation and reads the current row from the icon's Tag.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Views;
using Android.App;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  public class OwnUpcomingEventAdapter : BaseAdapter<CalendarEvent>
  {
    List<CalendarEvent> list;
    Activity context;
    BlUpcomingEvent blUpcomingEvent;
    /// <summary>
    /// Owner-supplied callback that stores the event a menu action applies to; it runs before each
    /// business call made from the menu.
    /// </summary>
    private Action<CalendarEvent> setcalendarEvent;
    /// <summary>
    /// False while a popup from this adapter is showing, so repeated taps do not stack popups; the
    /// dismiss handler sets it back to true.
    /// </summary>
    private bool isMenuOpen = true;
    /// <summary>
    /// Index of the tapped row, or -1 after a menu choice has been handled.
    /// </summary>
    private int currentRow = -1;

    public OwnUpcomingEventAdapter(Activity context, List<CalendarEvent> list, BlUpcomingEvent blUpcomingEvent, Action<CalendarEvent> setcalendarEvent)
    {
      this.context = context;
      this.list = list;
      this.blUpcomingEvent = blUpcomingEvent;
      this.setcalendarEvent = setcalendarEvent;
    }

    public override long GetItemId(int position)
    {
      return position;
    }

    public override CalendarEvent this[int position]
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

    /// <summary>
    /// This method is call for every item present in upcoming item list
    /// </summary>
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      CalendarEvent calendarEvent = this.list[position];
      View view = convertView;

      if (view == null)
      {
        view = this.context.LayoutInflater.Inflate(Resource.Layout.OwnUpcomingEventList, null);
        ImageView imageView = view.FindViewById<ImageView>(Resource.Id.OwnUpcomingEventListImage);
        // The position is stored as a boxed int, read back by the click handler and rewritten when
        // the row is reused.
        imageView.Tag = position;
        imageView.Click += (sender, e) =>
        {
          this.currentRow = (int)((ImageView)sender).Tag;
          PopupMenu popupMenu = new PopupMenu(this.context, imageView);
          if (this.isMenuOpen == true)
          {
            popupMenu.Inflate(Resource.Menu.OwnUpcomingEventItemMenu);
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
            // A choice is acted on only while currentRow holds a tapped row, and it is reset to -1
            // after use.
            if (this.currentRow != -1)
              switch (ee.Item.ItemId)
              {
                case Resource.Id.OwnUpcomingEventItemJoinConference:
                  this.ShowJoinConferenceView(list[this.currentRow]);
                  this.currentRow = -1;
                  break;
                case Resource.Id.OwnUpcomingEventItemDtmfProfiles:
                  this.setcalendarEvent(list[this.currentRow]);
                  this.blUpcomingEvent.AskToShowDtmfProfileView();
                  this.currentRow = -1;
                  break;
              }
          });
        };
      }
      else
      {
        // A reused row keeps its first click handler; updating the Tag is what points that handler
        // at the new position.
        ImageView imageView = view.FindViewById<ImageView>(Resource.Id.OwnUpcomingEventListImage);
        imageView.Tag = position;
      }
      
      view.FindViewById<TextView>(Resource.Id.OwnUpcomingEventListConferenceName).Text = calendarEvent.ConferenceName;
      CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.OwnUpcomingEventListConferenceName));
      view.FindViewById<TextView>(Resource.Id.OwnUpcomingEventListFormatedtime).Text = Utility.GetFormatedDateTime(calendarEvent.StartTime);
      CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.OwnUpcomingEventListFormatedtime));
      return view;
    }

    /// <summary>
    /// Records the event, then starts a StatusDialog that shows the TaskGettingDetails text. The
    /// first delegate asks the business object for the own-event detail view. The second receives a
    /// string resource id in errorMessage: a positive value is looked up and shown with
    /// Alert.ShowError, while zero or less lets the business object continue with
    /// AfterAskToShowOwnUpcomingViewDetail.
    /// </summary>
    private void ShowJoinConferenceView(CalendarEvent calendarEvent)
    {
         this.setcalendarEvent(calendarEvent);
        StatusDialog statusDialog = new StatusDialog(this.context,
        () =>
        {
          this.blUpcomingEvent.AskToShowOwnUpcomingViewDetail();
        },
        (networkError, errorMessage) =>
        {
          if (errorMessage > 0)
          {
            Alert.ShowError(context, this.context.GetString(errorMessage));
          }
          else
          {
            this.blUpcomingEvent.AfterAskToShowOwnUpcomingViewDetail();
          }
        }, this.context.GetString(Resource.String.TaskGettingDetails));
        statusDialog.Start();
    }
  }
}
