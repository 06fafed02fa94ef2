/*
 * List adapter for voicemail records, showing the caller's number and a formatted start time for
 * each. The row icon depends on whether the record's Id appears in the downloading list:
 * list_audio if it does, play otherwise. The adapter keeps references to both lists, so the caller
 * can change them and call NotifyDataSetChanged to refresh the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
	public class PbxVoiceMailRecordingAdapter: BaseAdapter<PbxVoiceMailCdr>
	{
        List<PbxVoiceMailCdr>  PbxVoiceMailList;
        Activity context;
        /// <summary>
        /// Record Ids whose audio is being downloaded; matched against PbxVoiceMailCdr.Id with a
        /// linear Contains on each bind.
        /// </summary>
        List<string> DownloadingList;

		public PbxVoiceMailRecordingAdapter(Activity context,List<PbxVoiceMailCdr> PbxVoiceMailList, List<string> DownloadingList)
		{
			this.PbxVoiceMailList = PbxVoiceMailList;
			this.context = context;
            this.DownloadingList = DownloadingList;
		}

        public override int Count
        {
            get { return this.PbxVoiceMailList.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override PbxVoiceMailCdr this[int position]
        {
            get { return this.PbxVoiceMailList[position]; }
        }

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				PbxVoiceMailCdr r = this.PbxVoiceMailList [position];
				View view = convertView;


				if (view == null) {
					view = context.LayoutInflater.Inflate (Resource.Layout.simplePbxVoicemail, null);
				} 

				view.FindViewById<TextView> (Resource.Id.lblVoiceNumber).Text = r.Phone;
			
				// The date text comes entirely from Utility.GetFormatedDateTime; no formatting is
				// done here.
				view.FindViewById<TextView> (Resource.Id.lblVoiceDate).Text = Utility.GetFormatedDateTime (r.StartTime);
				
				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblVoiceNumber));
				CustomisePropertyOfControl.SetCustomiseNormalFont (view.FindViewById<TextView> (Resource.Id.lblVoiceDate));

			    // Both branches set the image, so a recycled row never keeps the icon of its
			    // previous record.
			    if (DownloadingList.Contains(r.Id))
			    {
                    view.FindViewById<ImageView>(Resource.Id.imageArow).SetImageResource(Resource.Drawable.list_audio);  
			    }
                else
                {
                    view.FindViewById<ImageView>(Resource.Id.imageArow).SetImageResource(Resource.Drawable.play);  
                }
				return view;
			}
	}
}
