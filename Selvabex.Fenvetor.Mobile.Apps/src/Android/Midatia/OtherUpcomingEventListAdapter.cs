/*
 * Lists CalendarEvent items in the OtherUpcomingEventList layout, showing each conference name and
 * its start time as formatted by Utility.GetFormatedDateTime. Rows may be recycled, so every call
 * rewrites both texts and fonts. The list passed in is read in place, so edits to it appear after
 * the adapter is told its data changed.
 */
using Android.Widget;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Views;
using Android.App;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  public class OtherUpcomingEventListAdapter : BaseAdapter<CalendarEvent>
  {
    List<CalendarEvent> list;
    Activity context;

    public OtherUpcomingEventListAdapter(Activity context, List<CalendarEvent> list)
    {
      this.context = context;
      this.list = list;
    }

    /// <summary>
    /// The position doubles as the id, so ids do not stay with events if the list is reordered.
    /// </summary>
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

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      CalendarEvent calendarEvent = this.list[position];
      View view = convertView;

      if (view == null)
      {
        view = this.context.LayoutInflater.Inflate(Resource.Layout.OtherUpcomingEventList, null);
      }

      view.FindViewById<TextView>(Resource.Id.OtherUpcomingEventListConferenceName).Text = calendarEvent.ConferenceName;
      CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.OtherUpcomingEventListConferenceName));
      view.FindViewById<TextView>(Resource.Id.OtherUpcomingEventListFormatedtime).Text = Utility.GetFormatedDateTime(calendarEvent.StartTime);
      CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.OtherUpcomingEventListFormatedtime));
      return view;
    }
  }

}
