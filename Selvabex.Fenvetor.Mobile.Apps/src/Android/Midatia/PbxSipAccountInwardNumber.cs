/*
 * Screen listing the inward access numbers of the SIP user. It takes the shared BlUserSipDetail
 * and registers itself through AddInwardAccessView, then hands the Numbers property to a
 * PbxInwardAccessNumberAdapter. The order matters, because the adapter is given whatever list
 * Numbers holds after registration.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "PbxSipAccountInwardNumber")]
    public class PbxSipAccountInwardNumber : Activity, IViewInwardAccessNumber
    {
        BlUserSipDetail blUserSipDetail;

        public List<string> Numbers { get; set; }

        /// <summary>
        /// Required by IViewInwardAccessNumber; the body is empty, so calls to it have no effect
        /// here.
        /// </summary>
        public void ShowDetail()
        {
            
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            SetContentView(Resource.Layout.sip_info_account_inwards);
            var ab = new CustomActionBar(this, Resource.String.EditSip, Resource.Drawable.midatia_back_button, null);

            var list = FindViewById<ListView>(Resource.Id.simpleList);

            blUserSipDetail = (BlUserSipDetail)SharedObjects.SipDetail;
            // Runs before the adapter is created so that Numbers is read only after the business
            // object has been attached.
            blUserSipDetail.AddInwardAccessView(this);
            list.Adapter = new PbxInwardAccessNumberAdapter(Numbers, this);

        }
    }
}
