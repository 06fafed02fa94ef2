/*
 * Renders call log records as list rows showing the phone number, start time, rounded-up duration
 * and an icon chosen by call type. GetView builds the two text lines and picks the icon, and
 * GetCallTotalMin supplies the minutes figure. Row views passed back by the list are reused and
 * inflated only when absent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Widget;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class PbxCallLogAdapter : BaseAdapter<EnPbxCallCdr>
    {
        private Activity context;
        private List<EnPbxCallCdr> CallLog;

        public PbxCallLogAdapter(Activity context, List<EnPbxCallCdr> CallLog)
        {
            this.context = context;
            this.CallLog = CallLog;
        }

        #region implementation of IBaseAdapter
        public override int Count
        {
            get { return CallLog.Count; }
        }

        public override EnPbxCallCdr this[int position]
        {
            get { return CallLog[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = CallLog[position];
            var view = convertView;
            if (view == null) // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.callLog_custom_view, null);

            // Forwarded and transferred calls append the other number. For example, a phone of 100
            // forwarded to 200 reads "100 - 200". All other types show the phone alone.
            view.FindViewById<TextView>(Resource.Id.txtPhone).Text = item.Phone + ((item.Type == CallType.Forwarded || item.Type == CallType.Transfered)
                ? " - " + item.TransferedORForwardedNumber
                : string.Empty);
            // The second line joins the formatted start time, the localized duration label, the
            // minutes from GetCallTotalMin and the localized minutes unit, with " | " separating
            // the time from the duration.
            view.FindViewById<TextView>(Resource.Id.txtStartTime).Text = Utility.GetFormatedDateTime(item.StartTime) + " | "+context.GetString(Resource.String.duration)+": " + GetCallTotalMin(item) + " " + context.GetString(Resource.String.min);

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtPhone));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtStartTime));

            ImageView img = view.FindViewById<ImageView>(Resource.Id.ivCallType);
            // Each listed call type maps to its own drawable. Any other type falls to the default
            // branch and sets no image.
            switch (item.Type)
            {
                case CallType.Forwarded:
                    img.SetImageResource(Resource.Drawable.callForward);
                    break;
               
                case CallType.ForwardedMissed:
                    img.SetImageResource(Resource.Drawable.callForwardedMissed);
                    break;

                case CallType.Incoming:
                    img.SetImageResource(Resource.Drawable.callIncoming);
                    break;
                    
                case CallType.Missed:
                    img.SetImageResource(Resource.Drawable.callMissed);
                    break;
                    
                case CallType.Outgoing:
                    img.SetImageResource(Resource.Drawable.callOutgoing);
                    break;
                   
                case CallType.Transfered:
                    img.SetImageResource(Resource.Drawable.callTransfered);
                    break;
                   
                case CallType.Voicemail:
                    img.SetImageResource(Resource.Drawable.callVoicemail);
                    break;
                   
                default:
                    break;
            }

            return view;
        }

        /// <summary>
        /// Unanswered calls always report "0". Answered calls round the span from StartTime to
        /// EndTime up to whole minutes, so 61 seconds gives 1.0167 minutes and shows "2", and
        /// exactly 120 seconds also shows "2".
        /// </summary>
        private string GetCallTotalMin(EnPbxCallCdr callCdr)
        {
            if (callCdr.Answered)
            {
                return Math.Ceiling((callCdr.EndTime.Subtract(callCdr.StartTime)).TotalMinutes).ToString();
            }
            else
            {
                return "0";
            }
        }
    }
}
