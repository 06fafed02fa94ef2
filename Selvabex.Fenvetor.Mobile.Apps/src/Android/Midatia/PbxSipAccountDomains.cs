/*
 * Screen listing the account domains of the SIP user. It takes the shared BlUserSipDetail and
 * registers itself through AddAccountDomainsView, then binds a list adapter to the Domains
 * property as it stands after that call. Unlike the password reset screen, it leaves
 * SharedObjects.SipDetail in place.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using System.Collections.Generic;
using Android.Support.V4.App;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "PbxSipAccountDomains")]
    public class PbxSipAccountDomains : Activity, IViewPbxDomain
    {
        public List<string> Domains { get; set; }
        BlUserSipDetail blUserSipDetail;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.sip_info_account_domains);
            var ab = new CustomActionBar(this, Resource.String.EditSip, Resource.Drawable.midatia_back_button, null);
            var list = FindViewById<ListView>(Resource.Id.simpleList);

            blUserSipDetail = (BlUserSipDetail)SharedObjects.SipDetail;
            // Registration comes before the adapter is built, because the adapter takes whatever
            // Domains holds at that moment; a null Domains would make the adapter's Count throw.
            blUserSipDetail.AddAccountDomainsView(this);
            list.Adapter = new PbxSipAccountDomainsAdapter(this, Domains);
        }
    }
}
