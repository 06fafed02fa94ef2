/*
 * Shows one contact group, its name and its member list, and offers an action-bar button that asks
 * the business layer to open the editor. The BlUserContactsGroups instance arrives through
 * SharedObjects.EditScheduleBl, and the UserGroup property must already be set once registration
 * returns, since OnCreate reads it right away. ShowEditGroup passes the same business layer on
 * through SharedObjects.AddEditGroup and starts GroupDetailsAddEdit in edit mode. When this screen
 * becomes visible again, it either closes itself if a delete was flagged or rebuilds the list to
 * pick up edits.
 */
using System;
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

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "GroupDetails", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class GroupDetails : Activity, IViewUserConferenceGroupDetail
    {
        private TextView groupName;
        private ListView groupDetailsListView;
        private ConferenceContactGroup userGroup;
        private GroupDetailsAdapter groupDetailsAdapter;
        private BlUserContactsGroups blUserContactsGroups;

        public ConferenceContactGroup UserGroup
        {
            get { return userGroup; }
            set { userGroup = value; }
           
        }
        /// <summary>
        /// Callback from the business layer; SaveGroup false makes GroupDetailsAddEdit open in edit
        /// mode with its delete button shown.
        /// </summary>
        public void ShowEditGroup(BlUserContactsGroups blUserContactsGroups)
        {
            SharedObjects.AddEditGroup = blUserContactsGroups;
            Intent findActivity = new Intent(this, typeof(GroupDetailsAddEdit));
            findActivity.PutExtra("SaveGroup", false);
            StartActivity(findActivity);
        }

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.GroupDetails);
            new CustomActionBar(this, Resource.String.EditGroup, Resource.Drawable.ic_nav_back_normal, null, Resource.String.AddButtonText, EditButtonClickEvent);
            groupDetailsListView = FindViewById<ListView>(Resource.Id.GroupDetailsListView);
            groupName = FindViewById<TextView>(Resource.Id.GroupDetailsTextView);
            SetCustomFont();
            blUserContactsGroups = (BlUserContactsGroups)SharedObjects.EditScheduleBl;
            SharedObjects.EditScheduleBl = null;
            // userGroup is read on the next line, so it must have been set during this
            // registration call.
            blUserContactsGroups.AddUserConferenceGroupDetailView(this);
            groupName.Text = userGroup.Name;
                groupDetailsAdapter = new GroupDetailsAdapter(this, userGroup.Contacts);
                groupDetailsListView.Adapter = groupDetailsAdapter;

        }

        private void EditButtonClickEvent()
        {
            blUserContactsGroups.AskToShowEditGroup(userGroup);
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            return base.OnCreateOptionsMenu(menu);
        }
        /// <summary>
        /// SharedObjects.deleteGroup is set by the editor's delete button; the flag is consumed
        /// here so that it triggers only one close.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (SharedObjects.deleteGroup)
            {
                SharedObjects.deleteGroup = false;
                Finish();
            }
            else
            {

                // On first show this runs right after OnCreate, so the adapter is built twice;
                // after that, it rebuilds the list with any changes made in the editor.
                UpdateGroupDashboard();
            }

        }

        

        /// <summary>
        /// Updates the group details list with the group's contacts
        /// </summary>
        private void UpdateGroupDashboard()
        {

            // A group with null Contacts keeps the existing name and adapter unchanged.
            if (userGroup.Contacts != null)
            {
                groupName.Text = userGroup.Name;
                groupDetailsAdapter = new GroupDetailsAdapter(this,userGroup.Contacts);
                groupDetailsListView.Adapter = groupDetailsAdapter;
               
            }

        }
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(groupName);
        }




    }
}
