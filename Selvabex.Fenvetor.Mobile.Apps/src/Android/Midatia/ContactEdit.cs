/*
 * Edits one contact that the caller puts in Contact: OnCreate copies its fields into the form and
 * registers the screen with the BlUserContact taken from SharedObjects. Saving and deleting each
 * run through a StatusDialog. Its work delegate makes the matching Ask call, and its result
 * delegate either shows an error string or calls the matching After method. The CloseView,
 * ShowError and ShowMessage callbacks are open to BlUserContact once AddView has run. The pause
 * and resume overrides share SharedObjects.isPause and isResumeRequired with the other screens.
 */
using Android.App;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System;
using Android.Runtime;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Android.Content;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Edit screen for one contact. It reuses the ContactAdd layout and relabels that layout's add
    /// button as Delete.
    /// </summary>
    [Activity(Label = "ContactEdit")]
    public class ContactEdit : Activity, IViewUserContactEdit
    {
        /// <summary>
        /// These stay null until OnCreate finds them in the ContactAdd layout, so no handler that
        /// touches them may run before that.
        /// </summary>
        private EditText txtName;
        private EditText txtEmail;
        private EditText txtDialoutNumber;
        private EditText txtDialoutExtension;
        private CheckBox chkParticipantType;
        /// <summary>
        /// This is the layout's btnContactAdd button, renamed here because this screen gives it the
        /// Delete action.
        /// </summary>
        private Button btnContactDelete;
        private BlUserContact BlUserContact;
        /// <summary>
        /// Must be set before OnCreate runs, because OnCreate reads it straight away.
        /// </summary>
        public ConferenceParticipant Contact { get; set; }

        /// <summary>
        /// Finish closes only this activity, and the screen that started it comes back into view.
        /// </summary>
        public void CloseView()
        {
            Finish();
        }
        /// <summary>
        /// The error goes to a dialog the user must dismiss, while ShowMessage uses a long toast
        /// that fades by itself.
        /// </summary>
        public void ShowError(string message)
        {
            SelvabexDialogBox.Show(this, message);
        }

        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // SetContentView has to run before the FindViewById calls below, or they find no views
            // and return null.
            SetContentView(Resource.Layout.ContactAdd);
            // The action bar's Add button saves the edits through UpdateContactList.
            CustomActionBar customActionBar = new CustomActionBar(this, Resource.String.EditContact, Resource.Drawable.back, null, Resource.String.Add, UpdateContactList);

            txtName = FindViewById<EditText>(Resource.Id.txtName);
            txtEmail = FindViewById<EditText>(Resource.Id.txtEmail);
            txtDialoutNumber = FindViewById<EditText>(Resource.Id.txtDialoutNumber);
            txtDialoutExtension = FindViewById<EditText>(Resource.Id.txtDialoutExtension);
            chkParticipantType = FindViewById<CheckBox>(Resource.Id.chkParticipantType);
            btnContactDelete = FindViewById<Button>(Resource.Id.btnContactAdd);
            btnContactDelete.SetText(Resource.String.delete);
            SetCustomFont();

            // SharedObjects.AddEditContact must hold a BlUserContact. Otherwise the `as` cast
            // yields null and the next line throws.
            this.BlUserContact = SharedObjects.AddEditContact as BlUserContact;
            BlUserContact.AddView(this);

            // The properties are read without null checks, so a null Contact throws here.
            txtName.Text = Contact.Name;
            txtEmail.Text = Contact.Email;
            txtDialoutNumber.Text = Contact.DialOutNumber;
            txtDialoutExtension.Text = Contact.DialOutExtn;
            // Only Moderator checks the box, and every other type shows it unchecked.
            chkParticipantType.Checked = Contact.Type == ConferenceParticipantType.Moderator ? true : false;

            btnContactDelete.Click += BtnContactDelete_Click;
        }

        void BtnContactDelete_Click(object sender, EventArgs e)
        {
            // Delete runs only after the user confirms, and the negative choice does nothing.
            SelvabexDialogBox.Show(this, GetString(Resource.String.confirmMsgDelContact), null, DeleteContact, delegate { });
        }

        /// <summary>
        /// AskToDeleteSingleContact takes no arguments, so which contact it deletes rests on state
        /// already held by BlUserContact.
        /// </summary>
        private void DeleteContact()
        {
            StatusDialog statusDialog = new StatusDialog(
              this,
              delegate
              {
                  BlUserContact.AskToDeleteSingleContact();
              },
           delegate (bool networkError, int errorMessage)
           {
               // A positive errorMessage is a string resource id, and 0 or less counts as success.
               // The networkError flag is not read.
               if (errorMessage > 0)
               {
                   Alert.ShowError(this, GetString(errorMessage));
               }
               else
               {
                   BlUserContact.AfterDeleteSingleContact();
               }
           },
            GetString(Resource.String.Loading));

            statusDialog.Start();
        }

        /// <summary>
        /// Writes the form into Contact before the request, so Contact is already changed even if
        /// the update then fails.
        /// </summary>
        private void UpdateContactList()
        {
            // Text is copied as typed, with no trimming or checks, so a blank field is saved as an
            // empty string.
            this.Contact.Name = txtName.Text;
            this.Contact.Email = txtEmail.Text;
            this.Contact.DialOutNumber = txtDialoutNumber.Text;
            this.Contact.DialOutExtn = txtDialoutExtension.Text;
            // An unchecked box maps to Participant, which mirrors how the box is set in OnCreate.
            this.Contact.Type = chkParticipantType.Checked ? ConferenceParticipantType.Moderator : ConferenceParticipantType.Participant;

            StatusDialog statusDialog = new StatusDialog(
                this,
                delegate
                {
                    BlUserContact.AskToUpdateContact();
                },
            delegate (bool networkError, int errorMessage)
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {
                    BlUserContact.AfterUpdateContact();
                }
            },
             GetString(Resource.String.Loading));

            // Start returns at once, so the action bar button can be pressed again while the
            // update is still running.
            statusDialog.Start();
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtEmail);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtDialoutNumber);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtDialoutExtension);
            CustomisePropertyOfControl.SetCustomiseNormalFont(chkParticipantType);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnContactDelete);
        }
        protected override void OnResume()
        {
            base.OnResume();
            // isPause is cleared only after this check, so a resume that follows OnPause skips
            // ResumeProcessBar and leaves isResumeRequired set for a later resume.
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Setting the shared flag here stops the next OnResume, in this or any other screen,
            // from resuming the progress bar straight away.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clears the shared flag so that a pause recorded by this screen is not left set after
            // it is destroyed.
            SharedObjects.isPause = false;
        }
    }
}
