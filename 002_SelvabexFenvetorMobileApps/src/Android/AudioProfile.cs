/*
 * Lists the user's audio profiles and lets them create or edit one, or dial into a conference.
 * OnCreate takes the business-layer dashboard object handed over through SharedObjects, registers
 * itself as its view, and sends the create button to that object. The business layer calls back
 * through the interface to open the add or edit screen, to place a call, or to replace the profile
 * list. OnResume reloads data each time and rebuilds the adapter from the list, showing an
 * empty-state text when it has no entries.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using System.Collections.Generic;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "AudioProfile", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class AudioProfile : Activity, IViewAudioProfileDashboard
    {
        ListView listViewAudioProfile;
        BlAudioProfileDashboard blAudioProfileDashboard;
        /// <summary>
        /// Explicit interface property that the business layer uses to set the profile list.
        /// OnResume reads the backing field after ReloadData.
        /// </summary>
        List<EnAudioProfile> IViewAudioProfileDashboard.AudioProfile
        {
            get { return audioProfile; }
            set { audioProfile = value; }
        }
        private List<EnAudioProfile> audioProfile;
        private MyAudioProfileAdapter listOfAudioProfile;
        Button createProfile;
        TextView textNoProfiles;
        public void ShowError(string error)
        {
            // Empty error strings are ignored, so no blank alert is shown.
            if (error != string.Empty)
            {
                Alert.ShowError(this, error);
            }
        }

        public void ShowAddAudioProfileView()
        {
            var intent = new Intent(this, typeof(AddEditAudioProfile));
            intent.PutExtra("titleId", Resource.String.AddNewProfile);
            this.StartActivity(intent);
        }

        public void ShowEditAudioProfileView(BlAddEditAudioProfile blAddEditAudioProfile)
        {
            // Passes the edit object to the next activity through SharedObjects, the same way this
            // activity receives its own dashboard object.
            SharedObjects.AddEditAudioProfileBl = blAddEditAudioProfile;
            var intent = new Intent(this, typeof(AddEditAudioProfile));
            intent.PutExtra("titleId", Resource.String.EditProfileTitle);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Places a direct call to the number. '#' is encoded as "%23" because it would otherwise
        /// start the fragment of the tel: URI, e.g. "5550100,,1234#" becomes "5550100,,1234%23".
        /// Returns an empty string, or the exception text if starting the call throws.
        /// </summary>
        public string JoinConference(string number)
        {
            number = number.Replace("#", "%23");
            try
            {
                if (Utility.AndroidPermission.IsMarshmallowOrAbove())
                {
                    // Without the call permission, it only requests the permission and returns an
                    // empty string. No call is placed during this invocation.
                    if (Utility.AndroidPermission.CheckCallingPermission(this))
                    {
                        var callIntent = new Intent(Intent.ActionCall);
                        callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
                        this.StartActivity(callIntent);
                    }
                    else
                    {
                        Utility.AndroidPermission.RequestCallPhonePermission(this);
                    }
                }
                else
                {
                    var callIntent = new Intent(Intent.ActionCall);
                    callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
                    this.StartActivity(callIntent);
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.audio_profiles);
            new CustomActionBar(this, Resource.String.AudioProfileTitle, Resource.Drawable.arrow);
            listViewAudioProfile = FindViewById<ListView>(Resource.Id.listViewAudioProfile);
            createProfile = FindViewById<Button>(Resource.Id.createProfile);
            textNoProfiles = FindViewById<TextView>(Resource.Id.textNoProfiles);
            // Takes the handed-over dashboard object and clears it, so it can be used only once.
            blAudioProfileDashboard = SharedObjects.AudioProfileDashboardBl;
            SharedObjects.AudioProfileDashboardBl = null;
            blAudioProfileDashboard.AddView(this);
            createProfile.Click += CreateProfile_Click;
            SetCustomFont();
        }
        void CreateProfile_Click(object sender, EventArgs e)
        {
            blAudioProfileDashboard.AskToShowAddAudioProfile();
        }
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(createProfile);
            CustomisePropertyOfControl.SetCustomiseNormalFont(textNoProfiles);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // ReloadData comes first so the adapter is built from the refreshed list. Doing this
            // on every resume shows changes made in the add or edit screen.
            blAudioProfileDashboard.ReloadData();
            listViewAudioProfile.Adapter = new MyAudioProfileAdapter(this, audioProfile, blAudioProfileDashboard);
            if (audioProfile.Count == 0)
                textNoProfiles.Visibility = ViewStates.Visible;
            else
                textNoProfiles.Visibility = ViewStates.Gone;
        }
    }
}
