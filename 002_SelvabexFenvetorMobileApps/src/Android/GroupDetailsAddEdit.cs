/*
 * Screen for creating or editing a contact group. The SaveGroup intent extra picks add mode (title
 * "Add", no delete button) or edit mode. The business layer arrives through
 * SharedObjects.AddEditGroup and must set UserGroup while the view is registered. Saving copies
 * the typed name into UserGroup and runs AddGroup or EditGroup inside a StatusDialog, followed by
 * the matching After call. Deleting first asks for confirmation, then runs DeleteGroup the same
 * way. The address book button opens GroupDetailAdressBook, and a static flag blocks repeated taps
 * until this screen resumes. GroupDetailAddEditAdapter lists the group's contacts, each with its
 * own remove button.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.Content;
using Android.Content.PM;
using Java.Lang;
using Android.Util;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "GroupDetailsAddEdit", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class GroupDetailsAddEdit : Activity, IViewUserConferenceGroupAddEdit
    {
        private EditText groupName;
        private ListView groupListView;
        private Button btndelete,adressBook;
        /// <summary>
        /// True in add mode, false in edit mode; set from the SaveGroup extra, which defaults to
        /// false.
        /// </summary>
        private bool SaveNewGroup;
        private BlUserContactsGroups blUserContactsGroups;
        private GroupDetailAddEditAdapter groupDetailAddEditAdapter;
        private ConferenceContactGroup userGroup;
        private bool createNewGroup;
        /// <summary>
        /// Static, so it covers every instance. It is set when the address book is requested and
        /// cleared in OnResume.
        /// </summary>
        public static bool lodingContact = false;

        public ConferenceContactGroup UserGroup
        {
            get { return userGroup; }
            set { userGroup = value; }

        }
        /// <summary>
        /// The adapter wraps the group's own Contacts list, so a notify is enough whenever the
        /// business layer changes that list.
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
        public void CloseView()
        {
            Finish();
        }
        public void ShowAddressBookView(BlUserContactsGroups blUserContactsGroups)
        {
            try
            {
                SharedObjects.AddEditGroup = blUserContactsGroups;
                Intent findActivity = new Intent(this, typeof(GroupDetailAdressBook));
                StartActivity(findActivity);
            }
            catch (System.Exception)
            {
            }
        }

       
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.GroupDetailsAddEdit);

            // The action bar is given an empty title that is filled in below once the mode is
            // known; its text button acts as the save action.
            CustomActionBar co = new CustomActionBar(this,Resource.Drawable.ic_nav_back_normal,"","DONE");
            co.txtMenu.Click+=CusActionBar_txtMenu_Click;
            co.backButtonImage.Click+=CusActionBar_backButtonImage_Click;
            
            // Nosensor makes the device sensor no longer change the orientation of this screen.
            RequestedOrientation = ScreenOrientation.Nosensor;
            groupName = FindViewById<EditText>(Resource.Id.groupNameEditText);
            groupListView = FindViewById<ListView>(Resource.Id.groupListView);
            btndelete = FindViewById<Button>(Resource.Id.btnDelete);
            adressBook = FindViewById<Button>(Resource.Id.btnAdressBook);
            CustomisePropertyOfControl.SetDeleteButton(btndelete);
            CustomisePropertyOfControl.SetGeneralPurposeButton(adressBook);
            SetCustomFont();
            // A second tap before this screen resumes does nothing, which stops more than one
            // request to open the address book.
            adressBook.Click += (sender, e) =>
            {
                if (!lodingContact)
                {
                    lodingContact = true;
                    blUserContactsGroups.AskToShowAddressBookView();
                }
            };
           
            this.SaveNewGroup = Intent.GetBooleanExtra("SaveGroup", false);
            if (this.SaveNewGroup)
            {
               co.txtTitle.Text =GetString(Resource.String.AddGroup);
                btndelete.Visibility = ViewStates.Gone;
            }
            else
            {
               co.txtTitle.Text =GetString(Resource.String.EditGroup);
                btndelete.Visibility = ViewStates.Visible;
            }
            blUserContactsGroups = (BlUserContactsGroups)SharedObjects.AddEditGroup;
            SharedObjects.EditScheduleBl = null;
            // UserGroup is read right after this call, so the business layer must set it during
            // registration.
            blUserContactsGroups.AddGroupAddEditView(this);
            groupName.Text = userGroup.Name;
            // The list view is passed in along with the group's Contacts list, which the adapter
            // keeps by reference.
            groupDetailAddEditAdapter = new GroupDetailAddEditAdapter(this, userGroup.Contacts, blUserContactsGroups, groupListView);
            groupListView.Adapter = groupDetailAddEditAdapter;
           
          
            // SharedObjects.deleteGroup is set as soon as the button is tapped;
            // GroupDetails.OnResume checks it and closes itself when it is set.
            btndelete.Click += (sender, e) =>
            {
                SharedObjects.deleteGroup = true;
                showDailog();
            };
            groupName.ClearFocus();
        }

        /// <summary>
        /// Builds a confirmation dialog that cannot be dismissed by tapping outside it. OK runs the
        /// delete in a StatusDialog: an error resource id above zero is shown as an error,
        /// otherwise AfterDeleteGroup finishes the delete. Cancel does nothing.
        /// </summary>
        void showDailog()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.OkButton, (sender, e) =>
            {
                StatusDialog status = new StatusDialog(this, () => { blUserContactsGroups.DeleteGroup(); }, (networkError, errorMessage) => {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                    }
                    else
                    {
                        blUserContactsGroups.AfterDeleteGroup();
                    }
                }, GetString(Resource.String.WaitScreenDeletingGroup));
                status.Start();

                // SharedObjects.refresh is set right after the background work starts, without
                // waiting for it to finish.
                SharedObjects.refresh = true;
                

            });
            alert.SetNegativeButton(Resource.String.DeleteCancelButton, (sender, e) =>
            {
            });
            alert.SetTitle(GetString(Resource.String.DeleteTitle));
            alert.SetMessage(GetString(Resource.String.DeleteGroup));
            Dialog dialog = alert.Create();
            dialog.Show();
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }
      
        /// <summary>
        /// The Done item saves in the current mode, the same way as the action-bar text button; any
        /// other item closes the screen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.Done:
                    if (SaveNewGroup)
                    {
                        UserGroup.Name = groupName.Text;
                        StatusDialog statusAddGroup = new StatusDialog(this, () => { blUserContactsGroups.AddGroup(); }, (networkError, errorMessage) => {
                            if (errorMessage > 0)
                            {
                                Alert.ShowError(this, GetString(errorMessage));
                            }
                            else
                            {
                                blUserContactsGroups.AfterAddGroup();
                            }
                        }, GetString(Resource.String.WaitScreenAddingGroup));
                        statusAddGroup.Start();
                    }
                    else
                    {
                        UserGroup.Name = groupName.Text;
                        StatusDialog statusEditGroup = new StatusDialog(this, () => { blUserContactsGroups.EditGroup(); }, (networkError, errorMessage) => { blUserContactsGroups.AfterEditGroup(); }, GetString(Resource.String.WaitScreenSavingGroup));
                        statusEditGroup.Start();
                    }
                    return true;
            }
            Finish();
            return true;
        }
        void CusActionBar_backButtonImage_Click(object sender, EventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// The name typed in the box is copied into UserGroup before the save, so the business
        /// layer works with the edited name. An error resource id above zero is shown as an error;
        /// otherwise the matching After call finishes the add or edit.
        /// </summary>
        void CusActionBar_txtMenu_Click(object sender, EventArgs e)
        {
            if (SaveNewGroup)
            {
                UserGroup.Name = groupName.Text;
                StatusDialog statusAddGroup = new StatusDialog(this, () => { blUserContactsGroups.AddGroup(); }, (networkError, errorMessage) => {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                    }
                    else
                    {
                        blUserContactsGroups.AfterAddGroup();
                    }
                }, GetString(Resource.String.WaitScreenAddingGroup));
                statusAddGroup.Start();
            }
            else
            {
                UserGroup.Name = groupName.Text;
                StatusDialog statusEditGroup = new StatusDialog(this, () => { blUserContactsGroups.EditGroup(); }, (networkError, errorMessage) => {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                    }
                    else
                    {
                        blUserContactsGroups.AfterEditGroup();
                    }
                }, GetString(Resource.String.WaitScreenSavingGroup));
                statusEditGroup.Start();                
            }

        }


        /// <summary>
        /// Clearing the flag lets the address book button work again after returning from
        /// GroupDetailAdressBook. The notify then shows any contacts added there to the shared
        /// list.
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
            if(groupDetailAddEditAdapter != null)
            {
                groupDetailAddEditAdapter.NotifyDataSetChanged();
            }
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
        }
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(groupName);
            CustomisePropertyOfControl.SetCustomiseBoldFont(btndelete);
            CustomisePropertyOfControl.SetCustomiseBoldFont(adressBook);
        }
    }

    /// <summary>
    /// Lists the group's contacts with a remove button on each row. Every button reports its row
    /// through its Tag, and removal is left to the business layer.
    /// </summary>
    public class GroupDetailAddEditAdapter : BaseAdapter<ConferenceParticipant>
    {
        List<ConferenceParticipant> list;
        Activity context;
        BlUserContactsGroups blUserContactsGroups;
        ListView mListView;
        public GroupDetailAddEditAdapter(Activity context, List<ConferenceParticipant> list, BlUserContactsGroups blUserContactsGroups, ListView listView)
        {
            this.list = list;
            this.context = context;
            this.blUserContactsGroups = blUserContactsGroups;
            this.mListView = listView;
            buttonList = new List<Button>();
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public override ConferenceParticipant this[int position]
        {
            get { return list[position]; }
        }

        public override int Count
        {
            get { return list.Count; }
        }
        static ConferenceParticipant deleteUser;
        static bool deleted;
        

        List<Button> buttonList;  
        /// <summary>
        /// A new row view gets the click handler exactly once. A recycled view only has its text,
        /// font and Tag updated, so one handler per button always reads the row it is showing now.
        /// For example, a view first made for position 0 and reused for position 5 has Tag 5, so
        /// tapping it removes list[5].
        /// </summary>
        public override global::Android.Views.View GetView(int position, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent)
        {
            var item = list[position];
            Button checkicon;
            var view = convertView;

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.GroupDetailAddEditListItem, null);
                
                view.FindViewById<TextView>(Resource.Id.contactNameTextView).Text = item.Name;
                view.FindViewById<TextView>(Resource.Id.phoneOrEmailTextView).Text = AppUtility.GetPhoneExentsion(item);
                checkicon = view.FindViewById<Button>(Resource.Id.deleteUserButton);

                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.contactNameTextView));
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.phoneOrEmailTextView));
                CustomisePropertyOfControl.SetCustomiseBoldFont(checkicon);

                
                checkicon.Tag = position;
                checkicon.Click += Delete_Click;
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.contactNameTextView).Text = item.Name;
                view.FindViewById<TextView>(Resource.Id.phoneOrEmailTextView).Text = AppUtility.GetPhoneExentsion(item);
                checkicon = view.FindViewById<Button>(Resource.Id.deleteUserButton);
                // The recycled path sets the font directly from taltanexFont.font in bold.
                checkicon.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
                checkicon.Tag = position;
            }
            
            return view;
        }

        /// <summary>
        /// Unboxes the row index from the button's Tag and passes the contact at that index to the
        /// business layer.
        /// </summary>
        private void Delete_Click(object sender, EventArgs e)
        {
            int position = (int)((Button)sender).Tag;
            blUserContactsGroups.DeleteGroupContacts(list[position]);
        }
    }
}
