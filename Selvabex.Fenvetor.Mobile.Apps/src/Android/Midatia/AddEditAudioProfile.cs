/*
 * Activity screen for adding or editing an audio profile with name, phone and pin text fields. The
 * business-layer object works on the fields through the view interface properties, which read and
 * write the EditText text directly. OnCreate picks edit or add mode from
 * SharedObjects.AddEditAudioProfileBl: an object found there is reused and the delete button is
 * shown, otherwise a new one is created and delete is hidden. The done action, from the action bar
 * or the menu, calls EditAudioProfile or AddAudioProfile by that mode, and OnDestroy clears the
 * shared slot once the screen finishes.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    using global::Android.App;
    using global::Android.OS;
    using global::Android.Widget;
    using Shared.BusinessLayer;
    using Shared.Common;
    using Shared.View;

    [Activity(Label = "AddEditAudioProfile")]
    public class AddEditAudioProfile : Activity, IViewAddEditAudioProfile
    {
        /// <summary>
        /// Title resource passed by the launching intent under "titleId"; it is 0 when the extra is
        /// absent, and it is handed to CustomActionBar.
        /// </summary>
        int TitleId;
        //TextView -Field
        EditText ProfileName;
        //TextView -Field
        EditText ProfilePhone;
        //TextView -Field
        EditText ProfilePin;
        // Button -Field
        Button ProfileButtonDelete;
        /// <summary>
        /// Set once in OnCreate and read on done to choose EditAudioProfile or AddAudioProfile.
        /// </summary>
        bool EditMode;

        private BlAddEditAudioProfile blAddEditAudioProfile;
         

        /// <summary>
        /// Part of the view contract used by the business object; valid only after OnCreate has
        /// found the EditText, since ProfileName is null before that.
        /// </summary>
        public string Name
        {
            get { return ProfileName.Text; }
            set { ProfileName.Text = value; }
        }

        public string Phone
        {
            get { return ProfilePhone.Text; }
            set { ProfilePhone.Text = value; }
        }
        
        public string Pin
        {
            get { return ProfilePin.Text; }
            set { ProfilePin.Text = value; }
        }

        public void ShowError(string error)
        {
            Alert.ShowError(this, error);
        }
        public void CloseView()
        {
            Finish();
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before the FindViewById calls below, or they return null.
            SetContentView(Resource.Layout.AddEditAudioProfile);

            TitleId = Intent.GetIntExtra("titleId", 0);
            // The action bar's done button is wired to DoneButtonClickEvent.
            var abs = new CustomActionBar(this, TitleId, Resource.Drawable.SelvabexBlue, null, Resource.String.app_done, DoneButtonClickEvent);

            // Initialize -Field
            ProfileName = FindViewById<EditText>(Resource.Id.ed_audio_name);
            ProfilePhone = FindViewById<EditText>(Resource.Id.ed_phone);
            ProfilePin = FindViewById<EditText>(Resource.Id.ed_pin);
            ProfileButtonDelete = FindViewById<Button>(Resource.Id.btn_delete_profile);

            SetCustomFont();

            blAddEditAudioProfile = (BlAddEditAudioProfile)SharedObjects.AddEditAudioProfileBl;
            // The shared slot is cleared when this screen finishes, so a later screen opened
            // without a profile does not pick up this one. A non-null value here means an existing
            // profile is being edited.

            if (blAddEditAudioProfile != null)
            {
                EditMode = true;
                ProfileButtonDelete.Visibility = global::Android.Views.ViewStates.Visible;
            }
            else
            {
                EditMode = false;
                ProfileButtonDelete.Visibility = global::Android.Views.ViewStates.Gone;
                blAddEditAudioProfile = new BlAddEditAudioProfile();
            }

            // Hands this activity to the business object as its view, after the fields have been
            // found.
            blAddEditAudioProfile.AddView(this);
            ProfileButtonDelete.Click += (c, e) =>
            {
                // Confirming the dialog runs DeleteAudioProfile, and cancelling does nothing.
                SelvabexDialogBox.Show(this, GetString(Resource.String._35delete_commonlock1), null, blAddEditAudioProfile.DeleteAudioProfile, () => { });
            };
        }

        private void DoneButtonClickEvent()
        {
            if (EditMode)
            {
                blAddEditAudioProfile.EditAudioProfile();
            }
            else
            {
                blAddEditAudioProfile.AddAudioProfile();
            }
        }

        public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnDestroy()
        {
            // The slot is cleared only when the activity is really finishing and not being
            // recreated. It is also cleared only if the slot still holds this screen's object, so
            // an object placed there later by another screen is left in place.
            if (IsFinishing && SharedObjects.AddEditAudioProfileBl == blAddEditAudioProfile)
            {
                SharedObjects.AddEditAudioProfileBl = null;
            }
            base.OnDestroy();
        }

        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            // Any item other than action_done finishes the screen.
            switch (item.ItemId)
            {
                case Resource.Id.action_done:
                    if (EditMode)
                    {
                        blAddEditAudioProfile.EditAudioProfile();
                    }
                    else
                    {
                        blAddEditAudioProfile.AddAudioProfile();
                    }
                    return true;
            }
            Finish();
            return true;
        }

        /// <summary>
        /// Applies the shared normal font to the three inputs and the delete button.
        /// </summary>
        void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfileName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfileName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfilePhone);
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfilePin);
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfileButtonDelete);
        }

    }
}
