/*
 * A ListView adapter for contact groups. It shows each group's name followed by its contact count,
 * for example "Sales (3)" for a group of three contacts, next to a fixed group icon. The item id
 * is simply the row position.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics;
using Android.App;
using Android.Content;
using Android.Views;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class GroupDashboardAdapter : BaseAdapter<ConferenceContactGroup>
    {
        List<ConferenceContactGroup> list;
        Activity context;

        public GroupDashboardAdapter(Activity context, List<ConferenceContactGroup> list)
        {
            this.list = list;
            this.context = context;
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public override ConferenceContactGroup this[int position]
        {
            get { return list[position]; }
        }

        public override int Count
        {
            get { return list.Count; }
        }

        public override global::Android.Views.View GetView(int position, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent)
        {
            var item = list[position];
            var view = convertView;

            // A new row is inflated only when Android has no view to recycle; otherwise the
            // recycled view's text and icon are overwritten.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.GroupDashboardListItem, null);

            }

            // Contacts must be non-null for every group, since its Count is read here.
            view.FindViewById<TextView>(Resource.Id.GroupListItem).Text = item.Name + " (" + item.Contacts.Count.ToString() + ")";

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.GroupListItem));

            view.FindViewById<ImageView>(Resource.Id.GroupListItemImage).SetImageResource(Resource.Drawable.ic_group);

            return view;
        }
    }
}
