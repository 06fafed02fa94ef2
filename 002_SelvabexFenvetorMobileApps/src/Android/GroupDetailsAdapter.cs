/*
 * A ListView adapter that shows a group's participants read-only. Each row holds the participant's
 * name, the text from AppUtility.GetPhoneExentsion, and an icon chosen by participant type.
 * Recycled row views are reused and all of their fields are overwritten, so no value from a
 * previous row remains. The row id is just the position, and no participant key is used.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics;
using Android.App;
using Android.Content;
using Android.Views;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class GroupDetailsAdapter : BaseAdapter<ConferenceParticipant>
    {
        List<ConferenceParticipant> list;
        Activity context;

        /// <summary>
        /// The list is held by reference, so any changes to it show up once the adapter is notified
        /// or rebuilt.
        /// </summary>
        public GroupDetailsAdapter(Activity context, List<ConferenceParticipant> list)
        {
            this.list = list;
            this.context = context;
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public override ConferenceParticipant this[int position]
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

            // Inflation happens only for rows with nothing to recycle; the text, font and icon are
            // then set on both new and reused views.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.GroupDetailListItem, null);
                
            }

            view.FindViewById<TextView>(Resource.Id.contactNameTextView).Text = item.Name;
            view.FindViewById<TextView>(Resource.Id.phoneOrEmailTextView).Text = AppUtility.GetPhoneExentsion(item);
            #region set fonts
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.contactNameTextView));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.phoneOrEmailTextView));
            
            #endregion
            // FENVETOR participants get the user icon; every other type gets the non-user icon.
            if (item.Type == ConferenceParticipantType.FENVETOR)
            {
                view.FindViewById<ImageView>(Resource.Id.imageViewUserContactPicture).SetImageResource(Resource.Drawable.ic_ico_contact_user);
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.imageViewUserContactPicture).SetImageResource(Resource.Drawable.ic_ico_contact_non_user);
            }
            
            return view;
        }
    }
}
