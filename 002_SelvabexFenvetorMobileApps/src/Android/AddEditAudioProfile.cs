/*
 * Screen for adding a new audio profile or editing an existing one, with name, phone and PIN
 * fields exposed through IViewAddEditAudioProfile. On creation it takes the business object the
 * opening screen left in SharedObjects. If one is there, the screen is in edit mode and shows the
 * delete button. Otherwise it builds a fresh BlAddEditAudioProfile and hides the delete button. It
 * then registers itself with AddView, so the business layer reads and writes Name, Phone and Pin
 * straight through the EditText widgets. Done, whether from the custom action bar or the options
 * menu, calls EditAudioProfile or AddAudioProfile according to that mode.
 */
using Android.App;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;
using Android.Widget;
using Android.Views;
using Android.Runtime;
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Rotation and screen-size changes do not recreate the activity, so OnCreate does not run
    /// again after the shared business object has already been taken and cleared.
    /// </summary>
    [Activity(Label = "AddEditAudioProfile", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class AddEditAudioProfile : Activity, IViewAddEditAudioProfile
    {
        /// <summary>
        /// Read from the "titleId" intent extra; it is 0 when the caller did not supply one.
        /// </summary>
        private int TitleId;
        private EditText ProfileName;
        private EditText ProfilePhone;
        private EditText ProfilePin;
        private Button ProfileButtonDelete;

        /// <summary>
        /// Fixed once in OnCreate and never changed; it decides which business call Done makes.
        /// </summary>
        private bool EditMode;
        BlAddEditAudioProfile blAddEditAudioProfile;

        /// <summary>
        /// Reads and writes the widget directly, so it can only be used after OnCreate has assigned
        /// ProfileName; before that, accessing Text on the null field throws.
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
            // Also passed to the action bar as its back-arrow handler.
            Finish();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.addEditAudioProfileView);

            TitleId = Intent.GetIntExtra("titleId", 0);
            // The action bar gets CloseView for back and DoneButtonClick for its Done text; the
            // object itself is not kept.
            new CustomActionBar(this, TitleId, Resource.Drawable.back_arrow, CloseView, Resource.String.titleDone, DoneButtonClick);

            ProfileName = FindViewById<EditText>(Resource.Id.ProfileName);
            ProfilePhone = FindViewById<EditText>(Resource.Id.ProfilePhone);
            ProfilePin = FindViewById<EditText>(Resource.Id.ProfilePin);
            ProfileButtonDelete = FindViewById<Button>(Resource.Id.ProfileButtonDelete);
            CustomisePropertyOfControl.SetDeleteButton(ProfileButtonDelete);
            SetCustomFont();


            // A null slot passes through the cast and selects add mode; a slot holding another
            // type throws InvalidCastException.
            blAddEditAudioProfile = (BlAddEditAudioProfile)SharedObjects.AddEditAudioProfileBl;
            // Cleared right after reading, so a later opening without a handoff starts in add mode
            // rather than reusing this profile.
            SharedObjects.AddEditAudioProfileBl = null;

            if (blAddEditAudioProfile != null)
            {
                EditMode = true;
                ProfileButtonDelete.Visibility = ViewStates.Visible;
            }
            else
            {
                EditMode = false;
                ProfileButtonDelete.Visibility = ViewStates.Gone;
                blAddEditAudioProfile = new BlAddEditAudioProfile();
            }
            // Registration happens on both paths and only after the mode is settled.
            blAddEditAudioProfile.AddView(this);

            ProfileButtonDelete.Click += (c, e) =>
            {
                // Confirming runs DeleteAudioProfile on the business object; cancelling runs an
                // empty action, which simply leaves the screen as it is.
                SelvabexDialogBox.Show(this, GetString(Resource.String.AudioProfileDeleteConfirmationMessage), null, blAddEditAudioProfile.DeleteAudioProfile, () =>
                {
                });
            };
        }

        private void DoneButtonClick()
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

        void CusActionBar_backButtonImage_Click(object sender, EventArgs e)
        {
            Finish();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            // Any item other than done finishes the activity, including the home/up item.
            if (id == Resource.Id.done)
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
            else
            {
                Finish();
            }
            return true;
        }
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfileName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfilePhone);
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfilePin);
            CustomisePropertyOfControl.SetCustomiseNormalFont(ProfileButtonDelete);
        }
    }
}
