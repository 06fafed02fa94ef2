/*
 * Android screen for creating a new contact group or editing an existing one, working through a
 * BlUserContactsGroups object handed over in SharedObjects.AddEditGroup. OnCreate reads the
 * "SaveGroup" intent flag to pick new or edit mode. It then registers itself with the business
 * object and binds the group's own Contacts collection to a list adapter. Saving, from either the
 * action bar DONE text or the options menu, copies the typed name into UserGroup. It then runs
 * AddGroup or EditGroup inside a StatusDialog and calls the matching After... method only when no
 * error message id comes back. Deleting follows the same pattern behind a confirmation dialog,
 * while the static lodingContact flag and SharedObjects.isPause coordinate with other screens
 * across activity instances.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "GroupDetailsAddEdit")]
    public class GroupDetailsAddEdit : Activity, Shared.View.IViewUserConferenceGroupAddEdit
    {
        #region Data members
        /// <summary>
        /// Group name typed by the user; it is copied into UserGroup.Name just before each add or
        /// edit save, not on every keystroke.
        /// </summary>
        private EditText groupName;
        /// <summary>
        /// The member name, email and number inputs are hidden in OnCreate, and nothing in this
        /// class shows them again, so the manual add-member handler is reachable only if the layout
        /// or other code makes them visible.
        /// </summary>
        private EditText groupMemberName;
        private EditText groupMemberEmail;
        private EditText groupMemberNumber;
        private ListView groupListView;

        private Button btnAddGroupMember;
        private Button btnDone;
        private Button btndelete;

        /// <summary>
        /// True when the launching intent carried SaveGroup=true; it selects AddGroup rather than
        /// EditGroup on save and hides the delete button.
        /// </summary>
        bool SaveNewGroup;
        /// <summary>
        /// Business object taken from SharedObjects.AddEditGroup in OnCreate; every add, edit,
        /// delete and address-book request goes through it.
        /// </summary>
        BlUserContactsGroups blUserContactsGroups;
        ConferenceContactGroup userGroup;
        GroupDetailAddEditAdapter groupDetailAddEditAdapter;
        bool createNewGroup = false;

        /// <summary>
        /// Static, so it holds across instances: the address-book button sets it and OnResume
        /// clears it, so repeated taps are ignored until this screen comes back to the foreground.
        /// </summary>
        public static bool lodingContact = false;

        #endregion

        #region Properties
        /// <summary>
        /// Group being created or edited; OnCreate reads its Name and Contacts, and both save paths
        /// write the edited name back into it before calling the business object.
        /// </summary>
        public ConferenceContactGroup UserGroup
        {
            get { return userGroup; }
            set { userGroup = value; }
        }

        #endregion

        #region IViewUserConferenceGroupAddEdit Implementation

        /// <summary>
        /// The adapter wraps userGroup.Contacts directly, so after the business object changes that
        /// collection a data-set notification is enough to redraw the list.
        /// </summary>
        public void ReloadGroupContacts()
        {
            groupDetailAddEditAdapter.NotifyDataSetChanged();
        }

        public void ShowError(string error)
        {
            Alert.ShowError(this, error);
        }

        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        #endregion

        #region View Methods
        public void CloseView()
        {
            this.Finish();
        }

        /// <summary>
        /// Stores the business object in SharedObjects.AddEditGroup before starting
        /// GroupDetailAdressBook, so that screen can reach the same instance; any exception from
        /// the launch is caught and discarded.
        /// </summary>
        public void ShowAddressBookView(BlUserContactsGroups blUserContactsGroups)
        {
            try
            {
                SharedObjects.AddEditGroup = blUserContactsGroups;
                Intent addressBookIntent = new Intent(this, typeof(GroupDetailAdressBook));
                StartActivity(addressBookIntent);
            }
            catch
            {
            }
        }

        #endregion

        #region OnCreate(), OnResume(),OnPause(),OnDestroy()

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                SetContentView(Resource.Layout.GroupDetailAddEditView);

                // The action bar's menu text "DONE" and its back image are wired to the save and
                // close handlers below.
                CustomActionBar cusActionBar = new CustomActionBar(this, Resource.Drawable.back, string.Empty, "DONE");
                cusActionBar.txtMenu.Click += CusActionBar_txtMenu_Click;
                cusActionBar.backButtonImage.Click += CusActionBar_backButtonImage_Click;

                // Nosensor keeps the screen from rotating with the device sensor.
                this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Nosensor;

                groupName = FindViewById<EditText>(Resource.Id.GroupDetailAddEditView_EditTextGroupName);
                groupMemberName = FindViewById<EditText>(Resource.Id.GroupDetailAddEditView_EditTextGroupMemberName);
                groupMemberEmail = FindViewById<EditText>(Resource.Id.GroupDetailAddEditView_EditTextGroupMemberEmail);
                groupMemberNumber = FindViewById<EditText>(Resource.Id.GroupDetailAddEditView_EditTextGroupMemberPhone);
                groupListView = FindViewById<ListView>(Resource.Id.GroupDetailAddEditView_ListviewGroupMembers);
                btnAddGroupMember = FindViewById<Button>(Resource.Id.btnAddGroupMember);

                // The manual add-member fields and button start hidden.
                groupMemberName.Visibility = ViewStates.Gone;
                groupMemberEmail.Visibility = ViewStates.Gone;
                groupMemberNumber.Visibility = ViewStates.Gone;
                btnAddGroupMember.Visibility = ViewStates.Gone;
                btndelete = FindViewById<Button>(Resource.Id.GroupDetailAddEditView_Delete);

                Button btnAddressBook = FindViewById<Button>(Resource.Id.GroupDetailAddEditView_AdresBook);
                // SetCustomFont styles btndelete and btnAddGroupMember, so it has to run after
                // both lookups above.
                SetCustomFont();
                btnAddressBook.Click += delegate
                {
                    // Ignores taps while an address-book request is pending; the flag is reset in
                    // OnResume.
                    if (lodingContact)
                        return;
                    lodingContact = true;
                    blUserContactsGroups.AskToShowAddressBookView();

                };
                // A missing extra defaults to false, so an intent without SaveGroup opens in edit
                // mode with the delete button visible.
                SaveNewGroup = Intent.GetBooleanExtra("SaveGroup", false);
                if (SaveNewGroup)
                {
                    cusActionBar.txtTitle.Text = GetString(Resource.String.str_ACTIONBAR_NEWGROUP);
                    btndelete.Visibility = ViewStates.Gone;
                }
                else
                {
                    cusActionBar.txtTitle.Text = GetString(Resource.String.str_ACTIONBAR_EDITGROUP);
                    btndelete.Visibility = ViewStates.Visible;
                }

                // The cast throws if SharedObjects.AddEditGroup holds another type, and a null
                // here makes the next call throw, so the caller has to store the business object
                // before starting this activity.
                blUserContactsGroups = (BlUserContactsGroups)SharedObjects.AddEditGroup;
                SharedObjects.EditScheduleBl = null;
                // Registers this view with the business object; userGroup is dereferenced on the
                // next line, so it has to be non-null once this call returns.
                blUserContactsGroups.AddGroupAddEditView(this);
                groupName.Text = userGroup.Name;
                // The adapter gets the group's own Contacts collection rather than a copy, which
                // is what lets ReloadGroupContacts and OnResume refresh it with
                // NotifyDataSetChanged.
                groupDetailAddEditAdapter = new GroupDetailAddEditAdapter(this, userGroup.Contacts, blUserContactsGroups, groupListView);
                groupListView.Adapter = groupDetailAddEditAdapter;


                btnAddGroupMember.Click += delegate
                {
                    // The name must be non-blank and is checked before the number; the email may
                    // be empty. The fields are cleared only when AddGroupContacts returns true, so
                    // a rejected entry stays on screen for correction.
                    if (!string.IsNullOrEmpty(groupMemberName.Text.ToString()) && !string.IsNullOrWhiteSpace(groupMemberName.Text.ToString()))
                    {
                        if (!string.IsNullOrEmpty(groupMemberNumber.Text.ToString()) && !string.IsNullOrWhiteSpace(groupMemberNumber.Text.ToString()))
                        {
                            if (blUserContactsGroups.AddGroupContacts(groupMemberName.Text, groupMemberNumber.Text, groupMemberEmail.Text))
                            {
                                groupMemberName.Text = string.Empty;
                                groupMemberNumber.Text = string.Empty;
                                groupMemberEmail.Text = string.Empty;
                            }
                        }
                        else
                        {
                            Toast.MakeText(this, GetString(Resource.String.str_NUMBER_EMPTY_ERROR), ToastLength.Long).Show();
                            groupMemberNumber.Focusable = true;
                        }

                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.str_NAME_EMPTY_ERROR), ToastLength.Long).Show();
                        groupMemberNumber.Focusable = true;
                    }
                };

                // Sets the shared deleteGroup flag before the confirmation dialog is shown.
                btndelete.Click += delegate
                {
                    SharedObjects.deleteGroup = true;
                    showDailog();
                };

                groupName.ClearFocus();
                groupMemberName.ClearFocus();
                groupMemberEmail.ClearFocus();
                groupMemberNumber.ClearFocus();

            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so a startup failure still
                // ends the activity.
                throw;
            }
        }
        /// <summary>
        /// Shows a non-cancelable Yes/No dialog; Yes runs DeleteGroup under a StatusDialog and
        /// calls AfterDeleteGroup only when the returned message id is zero or less.
        /// </summary>
        private void showDailog()
        {

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.AlertDailog_Yes, (c, ev) =>
            {
                StatusDialog status = new StatusDialog(this, new TaskFunction(() =>
                blUserContactsGroups.DeleteGroup()),
                new ReturnFunction((networkError, errorMessage) =>
                {
                    // errorMessage is a string resource id: any positive id counts as failure and
                    // is shown as text, and AfterDeleteGroup is skipped.
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                    }
                    else
                    {
                        blUserContactsGroups.AfterDeleteGroup();
                    }
                }), GetString(Resource.String.msg_Statusbar_DeletingFavoriteContact));
                status.Start();
                // Set as soon as the status dialog starts, before the delete has finished and
                // whatever its outcome.
                SharedObjects.refresh = true;
            });

            // No only dismisses the dialog.
            alert.SetNegativeButton(Resource.String.AlertDailog_No, (c, ev) =>
            {

            });

            alert.SetTitle(GetString(Resource.String.AlertDailog_Popup_DeleteGroup));
            alert.SetMessage(GetString(Resource.String.str_delete_group));
            alert.Show();
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }
        /// <summary>
        /// The item with id EMCOptions_Logout runs the same add-or-edit save as the DONE text; any
        /// other item closes the screen without saving.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.EMCOptions_Logout)
            {
                if (SaveNewGroup)
                {
                    // The name goes into the group before AddGroup runs, so the business object
                    // sends the edited text.
                    UserGroup.Name = groupName.Text;
                    StatusDialog statusSaveGroup = new StatusDialog(this, new TaskFunction(() =>
                    blUserContactsGroups.AddGroup()),
                    new ReturnFunction((networkError, errorMessage) =>
                    {
                        // On a positive message id the error is shown and AfterAddGroup is
                        // skipped, leaving the screen open with the typed data.
                        if (errorMessage > 0)
                        {
                            Alert.ShowError(this, GetString(errorMessage));
                            return;
                        }
                        else
                        {
                            blUserContactsGroups.AfterAddGroup();
                        }
                    }), GetString(Resource.String.msg_Statusbar_CreatingNewGroup));
                    statusSaveGroup.Start();
                }
                else
                {
                    // Edit mode: same flow, but through EditGroup and AfterEditGroup.
                    UserGroup.Name = groupName.Text;
                    StatusDialog statusEditGroup = new StatusDialog(this, new TaskFunction(() =>
                    blUserContactsGroups.EditGroup()),
                    new ReturnFunction((networkError, errorMessage) =>
                    {
                        if (errorMessage > 0)
                        {
                            Alert.ShowError(this, GetString(errorMessage));
                            return;
                        }
                        else
                        {

                            blUserContactsGroups.AfterEditGroup();
                        }
                    }), GetString(Resource.String.msg_Statusbar_UpdatingFavoriteGroup));
                    statusEditGroup.Start();
                }

                return true;
            }
            else
            {
                Finish();
                return true;
            }

        }

        /// <summary>
        /// The back arrow closes without saving any edits.
        /// </summary>
        void CusActionBar_backButtonImage_Click(object sender, EventArgs e)
        {
            Finish();
        }

        //DONE

        void CusActionBar_txtMenu_Click(object sender, EventArgs e)
        {
            // The same save flow as the options-menu item; the typed name is copied into UserGroup
            // first so AddGroup or EditGroup see it.
            if (SaveNewGroup)
            {
                UserGroup.Name = groupName.Text;
                StatusDialog statusSaveGroup = new StatusDialog(this, new TaskFunction(() =>
                blUserContactsGroups.AddGroup()),
                new ReturnFunction((networkError, errorMessage) =>
                {
                    // A positive resource id means failure: it is shown and AfterAddGroup is not
                    // called.
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                        return;

                    }
                    else
                    {
                        blUserContactsGroups.AfterAddGroup();
                    }
                }), GetString(Resource.String.msg_Statusbar_CreatingNewGroup));
                statusSaveGroup.Start();
            }
            else
            {
                // Edit mode saves through EditGroup and finishes with AfterEditGroup on success.
                UserGroup.Name = groupName.Text;
                StatusDialog statusEditGroup = new StatusDialog(this, new TaskFunction(() =>
                blUserContactsGroups.EditGroup()),
                new ReturnFunction((networkError, errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                        return;
                    }
                    else
                    {

                        blUserContactsGroups.AfterEditGroup();
                    }
                }), GetString(Resource.String.msg_Statusbar_UpdatingFavoriteGroup));
                statusEditGroup.Start();
            }

        }
        /// <summary>
        /// Clears lodingContact so the address-book button works again. The paused progress bar
        /// resumes only when isPause is false and a resume was requested, and isPause is cleared
        /// afterwards either way.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            lodingContact = false;
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
            // Null when OnCreate did not reach the adapter creation.
            if (groupDetailAddEditAdapter != null)
                groupDetailAddEditAdapter.NotifyDataSetChanged();           
        }
        /// <summary>
        /// Marks the app as paused in shared state read by OnResume.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }
        /// <summary>
        /// Applies the shared normal font to the text inputs and the bold font to the two buttons.
        /// </summary>
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(groupName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(groupMemberName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(groupMemberEmail);
            CustomisePropertyOfControl.SetCustomiseNormalFont(groupMemberNumber);
            CustomisePropertyOfControl.SetCustomiseBoldFont(btndelete);
            CustomisePropertyOfControl.SetCustomiseBoldFont(btnAddGroupMember);

        }

        #endregion
    }
}
