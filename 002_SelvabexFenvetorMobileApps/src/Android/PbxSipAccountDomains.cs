/*
 * Lists the account domains of the SIP detail shared through SharedObjects.SipDetail. OnCreate
 * casts that shared object to BlUserSipDetail, registers itself through AddAccountDomainsView and
 * then binds the Domains list to a small adapter that shows one text row per domain.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "PbxSipAccountDomains", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PbxSipAccountDomains : Activity, IViewPbxDomain
    {
        private BlUserSipDetail blUserSipDetail;

        #region IViewPbxDomain Methods
        public List<string> Domains { get; set; }
        #endregion

        #region Default method
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.AccountDomainList);
            CustomActionBar customActionBar = new CustomActionBar(
                activity: this,
                titleResourceToShow: Resource.String.btn_txt_account_domains,
                androidResourceForBackButton: Resource.Drawable.back_back,
                optionButtonFunction: null,
                optionButtonResource: System.Convert.ToInt32(null));
            ListView listVew = this.FindViewById<ListView>(Resource.Id.lstAccountsDomains);

            this.blUserSipDetail = (BlUserSipDetail)SharedObjects.SipDetail;
            this.blUserSipDetail.AddAccountDomainsView(this);
            // The adapter is built after registration and takes the Domains list as it stands at
            // that moment.
            listVew.Adapter = new PbxSipAccountDomainsAdapter(this, this.Domains);
        }
        #endregion
    }

    /// <summary>
    /// Read-only adapter over the list passed in; Count and the indexer read it directly, and item
    /// ids are simply positions.
    /// </summary>
    class PbxSipAccountDomainsAdapter : BaseAdapter<string>
    {
        private List<string> accountDomains;
        private Activity context;

        public PbxSipAccountDomainsAdapter(Activity context, List<string> accountDomains)
        {
            this.context = context;
            this.accountDomains = accountDomains;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return accountDomains.Count; }
        }

        public override string this[int position]
        {
            get
            {
                return this.accountDomains[position];
            }
        }

        /// <summary>
        /// Reuses a recycled row view when one is given and inflates a new row, without a parent,
        /// only otherwise; the label text and font are set on every call, so reused rows show the
        /// right domain.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.AccountDomainListRow, null);
            }

            TextView lblDomain = view.FindViewById<TextView>(Resource.Id.lblSipAccountDomain);
            lblDomain.Text = this.accountDomains[position];

            CustomisePropertyOfControl.SetCustomiseNormalFont(lblDomain);
            return view;
        }
    }
}
