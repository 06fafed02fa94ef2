/*
 * Binds a list of ACD entries to list rows, each showing the entry's name and an online or offline
 * label taken from string resources. Row views handed back by the list are reused, and a row
 * layout is inflated only when none is given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Widget;
using Android.Views;
using Android.App;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Android.Content;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class PbxAcdQueqeAdapter : BaseAdapter<ACD>
    { 
        private List<ACD> AcdQueqeList;
        private Activity context;
        public PbxAcdQueqeAdapter(Activity context,List<ACD> AcdQueqeList)
        {
            this.context = context;
            this.AcdQueqeList = AcdQueqeList;
        }

        #region implementation of IBaseAdapter
        public override int Count
        {
            get { return AcdQueqeList.Count; }
        }

        /// <summary>
        /// The row id is just the position, so ids follow list order rather than the entry.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }  

        public override ACD this[int position]
        {
            get { return AcdQueqeList[position] ; }
        }
        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = AcdQueqeList[position];
            var view = convertView;
            if (view == null) // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.pbx_acd_custom_view, null);

            view.FindViewById<TextView>(Resource.Id.txtNameOfAcdQueqe).Text = item.Name;

            // Both branches set the text, so a reused row never keeps the previous entry's status.
            view.FindViewById<TextView>(Resource.Id.txtStatus).Text = item.Online ? context.GetString(Resource.String.online) : context.GetString(Resource.String.offline);
    
            // Fonts are applied on every call, including to reused rows.
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtNameOfAcdQueqe));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtStatus));

            return view;
        }
    }
}
