/*
 * Shows the user's SIP extension details as a fixed list of heading and value rows and opens
 * follow-up screens for password reset and account domains. OnCreate picks up the BlUserSipDetail
 * handed over in SharedObjects, or, when recreated with saved state, the copy kept in a static
 * field. It registers as that object's view and loads under a StatusDialog; the business layer
 * fills the properties and calls ShowDetail. Row taps go back to the business layer, which calls
 * one of the Show...View methods; these store it in SharedObjects.SipDetail for the next activity
 * to read.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using Android.Views;
using Android.Content;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    
    [Activity(Label = "PbxSipAccountDetails", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PbxSipAccountDetails : Activity, IViewUserSipDetail
    {
        private ListView sipAccountlistView;
        private BlUserSipDetail blUserSipDetail;
        /// <summary>
        /// Static so it outlives a destroyed instance: a recreation with saved state reuses it when
        /// the handoff slot is empty, and OnDestroy clears it only when finishing.
        /// </summary>
        private static BlUserSipDetail retainedUserSipDetail;


        #region IViewUserSipDetail Methods

        public string Domain { get; set; }
        public string Extension { get; set; }
        public List<string> InwardAccessNumbers { get; set; }
        public DateTime OnlineTime { get; set; }
        public string Password { get; set; }
        public string RegistrationDetail { get; set; }
        public bool DataLoaded { get; set; }
        public List<string> AccountDomains { get; set; }
        public PbxExtensionStatus Status { get; set; }

        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(
                Context: this,
                Message: error,
                PositiveFunction: null,
                NegativeFunction: null,
                NeutralFunction: null);
        }
        /// <summary>
        /// Builds eight rows in a fixed order: status, online or offline time, extension, password,
        /// inward number, account domains, domain and registration detail.
        /// SipAccountlistView_ItemClick depends on this order, so password must stay at index 3 and
        /// account domains at index 5.
        /// </summary>
        public void ShowDetail()
        {
            string statusSubHeading  = string.Empty;

            // A status outside these five cases leaves the sub-heading empty.
            switch(Status)
            {
                case PbxExtensionStatus.InvalidConfiguration:
                    statusSubHeading = GetString(Resource.String.lbl_sip_invalid_configuration);
                    break;
                case PbxExtensionStatus.NotConfigured:
                    statusSubHeading = GetString(Resource.String.lbl_sip_not_configured);
                    break;
                case PbxExtensionStatus.Offline:
                    statusSubHeading = GetString(Resource.String.lbl_sip_offline);
                    break;
                case PbxExtensionStatus.Online:
                    statusSubHeading = GetString(Resource.String.lbl_sip_online);
                    break;
                case PbxExtensionStatus.Unknown:
                    statusSubHeading = GetString(Resource.String.lbl_sip_unknown_status);
                    break;
            }

            List<DetailConferenceList> list = new List<DetailConferenceList>();
            list.Add(new DetailConferenceList()
            {
                Heading = GetString(Resource.String.lbl_sip_status),
                subHeading = statusSubHeading != null ? statusSubHeading : string.Empty,
                imageId = 0
            });

            // The heading follows the status; DateTime.MinValue means no time is known, so the
            // value is left blank.
            list.Add(new DetailConferenceList()
            {
                Heading = (Status == PbxExtensionStatus.Online) ? GetString(Resource.String.lbl_sip_online_time) :
                GetString(Resource.String.lbl_sip_offline_time),
                subHeading = OnlineTime == DateTime.MinValue? "" : Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.
                GetFormatedDateTime(this.OnlineTime),
                imageId = 0,
            });

            list.Add(new DetailConferenceList()
            {
                Heading = GetString(Resource.String.lbl_sip_extension),
                subHeading = Extension != null ? Extension : string.Empty,
                imageId = 0
            });

            // The row image appears only when a password exists, matching the click handler, which
            // opens the reset view only in that case.
            list.Add(new DetailConferenceList()
            {
                Heading = GetString(Resource.String.lbl_sip_password),
                subHeading = Password != null ? Password : string.Empty,
                imageId = (Password != null) ? Resource.Drawable.row : 0
            });

            // Only the first inward access number is shown; a null or empty list gives an empty
            // value.
            list.Add(new DetailConferenceList()
            {
                Heading = GetString(Resource.String.lbl_sip_inward_number),
                subHeading = (this.InwardAccessNumbers != null && this.InwardAccessNumbers.Count > 0)? this.InwardAccessNumbers[0] : "",
                imageId = 0
            });

            // Shows the number of domains; the image appears only for one or more, and a null list
            // gives an empty value.
            list.Add(new DetailConferenceList()
            {
                Heading = GetString(Resource.String.btn_txt_account_domains),
                subHeading = this.AccountDomains != null ? this.AccountDomains.Count.ToString() : string.Empty,
                imageId = (this.AccountDomains != null && this.AccountDomains.Count > 0) ? Resource.Drawable.row : 0
            });

            // Domain and registration detail are shown only while online and not null; otherwise
            // the "inapplicable" string is used.
            list.Add(new DetailConferenceList()
            {
                Heading = GetString(Resource.String.lbl_sip_domain),
                subHeading = (Status == PbxExtensionStatus.Online && this.Domain != null) ? this.Domain : GetString(Resource.String.lbl_inapplicable),
                imageId = 0
            });

            list.Add(new DetailConferenceList()
            {
                Heading = GetString(Resource.String.lbl_sip_registration_detail),
                subHeading = (Status == PbxExtensionStatus.Online && this.RegistrationDetail != null) ? this.RegistrationDetail : GetString(Resource.String.lbl_inapplicable),
                imageId = 0
            });
          
            this.sipAccountlistView.Adapter = new PbxSipAccountDetailAdapter(list, this);
        }

        /// <summary>
        /// Hands the business layer to PbxSipAccountDomains through the static slot, which that
        /// activity reads in its OnCreate.
        /// </summary>
        public void ShowAccountDomainsView(BlUserSipDetail blUserSipDetail)
        {
            SharedObjects.SipDetail = blUserSipDetail;
            Intent intent = new Intent(this, typeof(PbxSipAccountDomains));
            this.StartActivity(intent);
        }

        public void ShowInwardAccessNumberView(BlUserSipDetail blUserSipDetail)
        {
            SharedObjects.SipDetail = blUserSipDetail;
            Intent intent = new Intent(this, typeof(PbxSipAccountInwardNumber));
            this.StartActivity(intent);
        }

        public void ShowResetPbxPasswordView(BlUserSipDetail blUserSipDetail)
        {
            SharedObjects.SipDetail = blUserSipDetail;
            Intent intent = new Intent(this, typeof(PbxSipDetailPasswordReset));
            StartActivity(intent);
        }
        #endregion

        #region StartUpMethods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.SipAccountDetails);
            CustomActionBar customActionBar = new CustomActionBar(
                activity: this,
                titleResourceToShow: Resource.String.btn_txt_PbxSipAccountDetails,
                androidResourceForBackButton: Resource.Drawable.back_back,
                optionButtonFunction: null,
                optionButtonResource: Convert.ToInt32(null));

            this.sipAccountlistView = this.FindViewById<ListView>(Resource.Id.lstPbxSipAccountDetail);           

            // The handoff slot wins; the static copy is used only when the system recreates the
            // activity with saved state. The slot is then cleared and the chosen instance kept for
            // a later recreation; with neither available the screen closes at once.
            blUserSipDetail = SharedObjects.UserSipDetailBl ?? (savedInstanceState != null ? retainedUserSipDetail : null);
            SharedObjects.UserSipDetailBl = null;
            retainedUserSipDetail = blUserSipDetail;
            if (blUserSipDetail == null)
            {
                Finish();
                return;
            }

            // AddView must come before the load so the callback that fills the properties and
            // calls ShowDetail reaches this view.
            blUserSipDetail.AddView(this);
            LoadSipAccontDetails();

            // The click handler is attached only when DataLoaded is still false right after the
            // load is started.
            if(!this.DataLoaded)
            {
                sipAccountlistView.ItemClick += SipAccountlistView_ItemClick;
            }
        }
        #endregion

        /// <summary>
        /// Positions follow ShowDetail's row order: 3 is the password row, acted on only when a
        /// password exists, and 5 is the account domains row.
        /// </summary>
        private void SipAccountlistView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if(e.Position == 3 && this.Password != null)
            {
                blUserSipDetail.AskToShowResetPbxPasswordView();
            }

            if(e.Position == 5)
            {
                blUserSipDetail.AskToShowAccountDomains();
            }
        }

        /// <summary>
        /// StatusDialog runs AskToLoadSipDetail as its task; a positive errorMesage is a string
        /// resource id shown as an alert, otherwise AfterLoadSipDetail lets the business layer
        /// publish the results.
        /// </summary>
        private void LoadSipAccontDetails()
        {
            StatusDialog statusDialog = new StatusDialog(
                activity: this,
                taskfunction: new TaskFunction(() =>
                {
                    blUserSipDetail.AskToLoadSipDetail();
                }),
                returnfunction: new ReturnFunction((networkError, errorMesage) =>
                {
                    if(errorMesage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMesage));
                        return;
                    }
                    else
                    {
                        blUserSipDetail.AfterLoadSipDetail();
                    }                   
                }),
                loadingStatus: GetString(Resource.String.dt_loadingcontacts)
                );
            statusDialog.Start();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The progress bar is resumed only when no pause is recorded and a resume was
            // requested; isPause is reset afterwards in every case.
            if (SharedObjects.isPause == false)
            {
                if (SharedObjects.isResumeRequired == true)
                {
                    SharedObjects.isResumeRequired = false;
                    StatusDialog.ResumeProcessBar();
                }
            }
            SharedObjects.isPause = false;

        }

        protected override void OnPause()
        {
            base.OnPause();
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
            // The static copy is dropped only when the activity is really finishing and still
            // holds that same instance, so a destroy before recreation keeps it and an older
            // activity cannot clear a newer one's copy.
            if (IsFinishing && retainedUserSipDetail == blUserSipDetail)
            {
                retainedUserSipDetail = null;
            }
        }
    }
}
