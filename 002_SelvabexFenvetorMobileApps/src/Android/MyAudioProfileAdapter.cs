/*
 * Adapter for the audio profile list. Each row shows a profile's name and phone, plus a "more"
 * icon that opens a popup whose edit and join items are forwarded to BlAudioProfileDashboard. The
 * click handler is attached only when a row view is first inflated. Recycled views keep that
 * handler and have only their texts and the icon's Tag updated, so the handler finds the current
 * row through the Tag. isMenuOpen and currentRow are shared by all rows: the first stops a second
 * popup while one is showing, and the second carries the tapped index to the menu-item handler.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Java.Lang;
using Android.Util;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class MyAudioProfileAdapter : BaseAdapter<EnAudioProfile>
    {
        List<EnAudioProfile> list;
        Activity context;
        BlAudioProfileDashboard blAudioProfileDashboard;
        /// <summary>
        /// True when no popup is showing; a tap sets it to false when it shows a popup, and
        /// dismissing the popup sets it back to true.
        /// </summary>
        private bool isMenuOpen = true;
        /// <summary>
        /// Index of the row whose popup was opened, or -1 when no action is pending; each menu
        /// action resets it to -1.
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
                view = context.LayoutInflater.Inflate(Resource.Layout.audioprofileitem, null);
                view.FindViewById<TextView>(Resource.Id.audioProfileName).Text = item.Name;
                view.FindViewById<TextView>(Resource.Id.audioProfilePhone).Text = item.Phone;

                var menuMore = view.FindViewById<ImageView>(Resource.Id.MenuMoreAP);

                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.audioProfileName));
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.audioProfilePhone));

                // The row position is stored on the icon and read back on click, so a recycled
                // view acts on the row it currently shows.
                menuMore.Tag = position;
                menuMore.Click += (sender, e) =>
                {
                    currentRow = (int)(sender as ImageView).Tag;
                    // A new popup is built on every tap, anchored to this row's icon.
                    global::Android.Widget.PopupMenu popupMenu = new global::Android.Widget.PopupMenu(context, menuMore);
                    // While another popup is open, the new one is neither inflated nor shown,
                    // though the handlers below are still attached to it.
                    if (isMenuOpen)
                    {
                        popupMenu.Inflate(Resource.Menu.contextmenu);
                        for (int index = 0; index < popupMenu.Menu.Size(); index++)
                        {
                            IMenuItem item1 = popupMenu.Menu.GetItem(index);
                            SpannableString s = new SpannableString(item1.TitleFormatted);
                            // The span covers the whole title, from 0 to its length, forcing every
                            // menu item's text to black.
                            s.SetSpan(new ForegroundColorSpan(Color.Black), 0, s.Length(), 0);
                            item1.SetTitle(s);
                        }
                        popupMenu.Show();
                        isMenuOpen = false;
                    }
                    popupMenu.DismissEvent += (c, a) =>
                   {
                       isMenuOpen = true;
                   };

                    popupMenu.MenuItemClick += (senderr, ee) =>
                    {
                        // The stored index selects the profile from the shared list, so edit and
                        // join act on the tapped row even after the view has been recycled.
                        if (currentRow != -1)
                        {
                            switch (ee.Item.ItemId)
                            {
                                case Resource.Id.menuEdit:
                                    blAudioProfileDashboard.AskToShowEditAudioProfile(list[currentRow]);
                                    currentRow = -1;
                                    break;
                                case Resource.Id.menuJoin:
                                    blAudioProfileDashboard.AskToJoin(list[currentRow]);
                                    currentRow = -1;
                                    break;
                            }
                        }
                    };
                };
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.audioProfileName).Text = item.Name;
                view.FindViewById<TextView>(Resource.Id.audioProfilePhone).Text = item.Phone;

                var menuMore = view.FindViewById<ImageView>(Resource.Id.MenuMoreAP);

                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.audioProfileName));
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.audioProfilePhone));

                // Only the Tag is refreshed; the click handler attached at first inflation stays
                // in place and reads this new position.
                menuMore.Tag = position;
            }

            return view;
        }
    }
}
