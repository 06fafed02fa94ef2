/*
 * Adapter that turns a list of conference DTMF bindings into list rows, each showing the action's
 * description and its digits. It holds the caller's list itself, not a copy, and indexes it
 * directly by row position, which also serves as the item id.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Content.Res;

using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class ConfDtmfProfileAdapter : BaseAdapter<ConferenceDtmfBinding>{

        private Activity context;
        private List<ConferenceDtmfBinding> conferenceDtmfBinding;
        public ConfDtmfProfileAdapter (Activity context, List<ConferenceDtmfBinding> conferenceDtmfBinding)
        {
            this.context = context;
            this.conferenceDtmfBinding = conferenceDtmfBinding;
        }
        
        public override int Count {
            get {
                return conferenceDtmfBinding.Count;
            }
        }

        public override ConferenceDtmfBinding this [int position] {
            get {
                return conferenceDtmfBinding [position];
            }
        }
        
        public override long GetItemId (int position)
        {
            return position;
        }
        
        /// <summary>
        /// Reuses convertView when the list supplies one and inflates a row only otherwise. Both
        /// texts and both fonts are set on every call, so a recycled row never keeps the values of
        /// the binding it showed before.
        /// </summary>
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            ConferenceDtmfBinding conferenceDtmfBinding = this.conferenceDtmfBinding [position];
            View view = convertView;

            if (view == null){
                view = context.LayoutInflater.Inflate (Resource.Layout.conf_dtmfprofile_custom_row, null);
            }
            // The action value becomes display text through Utility.GetConfDtmfActionDescription,
            // while the digits are shown as stored.
            view.FindViewById<TextView> (Resource.Id.lblAction).Text = Utility.GetConfDtmfActionDescription (conferenceDtmfBinding.Action);
            view.FindViewById<TextView> (Resource.Id.lblDigit).Text = conferenceDtmfBinding.Digits;
            CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblAction));
			CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblDigit));
            return view;
        }
    }
}
