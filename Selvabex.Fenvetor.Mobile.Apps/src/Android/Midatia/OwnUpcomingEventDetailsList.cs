/*
 * Adapter showing key-value pairs as rows of the OwnUpcomingEventDetailsList layout, with the
 * Value in the name field and the Key in the number field. It reads the list given to its
 * constructor in place, so the owner changes that list and calls NotifyDataSetChanged to refresh.
 * Positions map one-to-one onto list indexes.
 */
using Android.Widget;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Views;
using Android.App;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  internal class OwnUpcomingEventDetailsList : BaseAdapter<System.Collections.Generic.KeyValuePair<string, string>>
  {
    List<System.Collections.Generic.KeyValuePair<string, string>> numbersList;
    Activity context;

    public OwnUpcomingEventDetailsList(Activity context, List<System.Collections.Generic.KeyValuePair<string, string>> NumbersList)
    {
      this.numbersList = NumbersList;
      this.context = context;
    }

    public override System.Collections.Generic.KeyValuePair<string, string> this[int position]
    {
      get
      {
        return this.numbersList[position];
      }
    }

    public override int Count
    {
      get
      {
        return this.numbersList.Count;
      }
    }

    /// <summary>
    /// The id is the position, so it does not stay with a pair if the list is reordered.
    /// </summary>
    public override long GetItemId(int position)
    {
      return position;
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      System.Collections.Generic.KeyValuePair<string, string> numberDetail = this.numbersList[position];
      View view = convertView;

      if (view == null)
      {
        view = this.context.LayoutInflater.Inflate(Resource.Layout.OwnUpcomingEventDetailsList, null);
      }
      // For the pair ("5551234", "Front desk"), the name field shows "Front desk" and the number
      // field shows "5551234".
      view.FindViewById<TextView>(Resource.Id.UpcomingEventDeatilListName).Text = numberDetail.Value;
      view.FindViewById<TextView>(Resource.Id.UpcomingEventDetailListNumber).Text = numberDetail.Key;
      CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.UpcomingEventDeatilListName));
      CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.UpcomingEventDetailListNumber));
      return view;
    }
  }
}
