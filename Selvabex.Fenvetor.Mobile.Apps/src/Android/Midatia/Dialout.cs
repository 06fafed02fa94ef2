/*
 * Runs the dial-out screen, where the user picks whom to call from three tabs: a single
 * participant, contacts and groups, and participants already added. The activity takes BlDialout
 * from SharedObjects and registers itself as the view in a StatusDialog task, and adds the tabs
 * only after that succeeds. The IViewDialout properties hold the participant, contact, group and
 * selection lists. The Reload methods turn those lists into ContactAndGroupDialoutDetail rows and
 * new DialOutAdapter objects. The selection lists are kept in step with the rows' IsSelected
 * flags, and after any tab selection exactly one tab fragment field is non-null.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "Dialout")]
    public class Dialout : Activity, IViewDialout
    {
        /// <summary>
        /// Public so that the tab fragments can send requests straight to the BL.
        /// </summary>
        public BlDialout dialoutBl;
        private CustomActionBar customActionBar;
        /// <summary>
        /// Replaced on each ReloadConferenceAddedParticipant; other code reads it through the
        /// activity, never from a stored copy.
        /// </summary>
        public DialOutAdapter dialOutAdapterForAddedParticipant;
        /// <summary>
        /// Replaced on each ReloadContactGroup; ContactAndGroupDialout notifies it through this
        /// field after a row toggle.
        /// </summary>
        public DialOutAdapter dialOutAdapterForContactAndGroup;
        SingleParticipantDialout singleParticipantDialout;
        ContactAndGroupDialout contactAndGroupDialout;
        ParticipantsDialout participantsDialout;
        /// <summary>
        /// Row models for the added-participant tab; entry i is the row at position i.
        /// </summary>
        public List<ContactAndGroupDialoutDetail> contactAndGroupDialoutDetailsForAddedParticipant;

        /// <summary>
        /// Row models for the contacts tab: all groups first, then all contacts, so a click
        /// position indexes this combined list.
        /// </summary>
        public List<ContactAndGroupDialoutDetail> contactAndGroupDialoutDetailsForContactGroup;

        #region IViewDialout Implemetation....
        public List<ConferenceParticipant> AllContacts { get; set; }

        public List<ConferenceParticipant> ConfereneAddedParticipant { get; set; }

        public List<ConferenceContactGroup> Groups { get; set; }

        public List<ConferenceParticipant> SelectedConferenceAddedParticipant { get; set; }

        public List<ConferenceParticipant> SelectedContact { get; set; }

        public List<ConferenceContactGroup> SelectedGroups { get; set; }

        public void CloseView()
        {
            Finish();
        }

        public void ReloadConferenceAddedParticipant()
        {
            // A row stays ticked across reloads when SelectedConferenceAddedParticipant still
            // contains the same participant, as decided by Contains.
            contactAndGroupDialoutDetailsForAddedParticipant = new List<ContactAndGroupDialoutDetail>();
            foreach(ConferenceParticipant obj in ConfereneAddedParticipant)
            {
                contactAndGroupDialoutDetailsForAddedParticipant.Add(new ContactAndGroupDialoutDetail()
                {
                    Heading = obj.Name,
                    SubHeading = AppUtility.GetPhoneExentsion(obj),
                    IsSelected = SelectedConferenceAddedParticipant.Contains(obj),
                    ImageResourceId = (obj.Type == ConferenceParticipantType.Participant ?
                                        Resource.Drawable.ios7_account_outline_normal : Resource.Drawable.ic_email),
                    OtherInfo = obj
                });
            }

            dialOutAdapterForAddedParticipant = new DialOutAdapter(this, 
                contactAndGroupDialoutDetailsForAddedParticipant,
                SelectAddedParticipant);

            // Only the visible participants tab is updated. With 0 rows, warrningMsg is shown and
            // the Select All menu is hidden; with 1 or more, the reverse.
            if (participantsDialout != null)
            {
                participantsDialout.contactListView.Adapter = dialOutAdapterForAddedParticipant;
                participantsDialout.warrningMsg.Visibility = (contactAndGroupDialoutDetailsForAddedParticipant.Count > 0 ?
                                                          ViewStates.Gone : ViewStates.Visible);
                customActionBar.txtMenu.Visibility = (contactAndGroupDialoutDetailsForAddedParticipant.Count > 0 ?
                                                            ViewStates.Visible : ViewStates.Gone);
            }
        }

        public void ReloadContactGroup()
        {
            contactAndGroupDialoutDetailsForContactGroup = new List<ContactAndGroupDialoutDetail>();
            foreach (ConferenceContactGroup obj in Groups)
            {
                contactAndGroupDialoutDetailsForContactGroup.Add(new ContactAndGroupDialoutDetail()
                {
                    Heading = obj.Name + "(" + obj.Contacts.Count + ")",
                    SubHeading = string.Empty,
                    IsSelected = SelectedGroups.Contains(obj),
                    ImageResourceId = Resource.Drawable.ic_email,
                    OtherInfo = obj
                });
            }

            // Contacts are added after all groups, so the first Groups.Count positions are groups.
            foreach (ConferenceParticipant obj in AllContacts)
            {
                contactAndGroupDialoutDetailsForContactGroup.Add(new ContactAndGroupDialoutDetail()
                {
                    Heading = obj.Name,
                    SubHeading = AppUtility.GetPhoneExentsion(obj),
                    IsSelected = SelectedContact.Contains(obj),
                    ImageResourceId = (obj.Type == ConferenceParticipantType.Participant ?
                                        Resource.Drawable.ios7_account_outline_normal : Resource.Drawable.ic_email),
                    OtherInfo = obj
                });
            }


            // Row taps report through SelectContactAndGroups, which tells groups from contacts by
            // the type of OtherInfo.
            dialOutAdapterForContactAndGroup = new DialOutAdapter(this, 
                contactAndGroupDialoutDetailsForContactGroup,
                SelectContactAndGroups);

            if (contactAndGroupDialout != null)
            {
                contactAndGroupDialout.contactListView.Adapter = dialOutAdapterForContactAndGroup;
                contactAndGroupDialout.warrningMsg.Visibility = (contactAndGroupDialoutDetailsForContactGroup.Count > 0 ?
                                                        ViewStates.Gone : ViewStates.Visible);
            }
        }

        public void ShowMessage(string message)
        {
            SelvabexDialogBox.Show(this,message);
        }
        #endregion

        #region Activity Life-Cycle....
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);



            SetContentView(Resource.Layout.Dialout);

            //Set the ViewName on the ActionBar
            customActionBar = new CustomActionBar(
                    this,
                    Resource.String.Dialout,
                    Resource.Drawable.btn_left_arrow,
                    null ,Resource.String.SelectAll,delegate{ SelectAllAddedParticipant();}


                );

            // Hidden until the participants tab is chosen.
            customActionBar.txtMenu.Visibility = ViewStates.Gone;

            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;

            // Ownership is taken from the shared slot and the slot is cleared, so the BL object is
            // not reused by another screen. It is handed back in OnDestroy when the activity is
            // being recreated.
            dialoutBl = (BlDialout)SharedObjects.DialOut;
            SharedObjects.DialOut = null;

            Initialisepage();
        }

        /// <summary>
        /// If AddView reports a positive errorMessage, the alert is shown and no tabs are added, so
        /// the screen stays without content.
        /// </summary>
        private void Initialisepage()
        {
            //Add the view to the BL and load it
            StatusDialog myStatusDialog = new StatusDialog(
                    this,
                    new TaskFunction(delegate
                    {
                        dialoutBl.AddView(this);
                    }),
                    new ReturnFunction(
                        delegate(bool networkError, int errorMessage)
                        {
                            if (errorMessage > 0)
                            {
                                Alert.ShowError(this, GetString(errorMessage));
                            }
                            else
                            {
                                // The tab fragments are created only after this returns, so any
                                // Reload it triggers finds all fragment fields null and only
                                // builds the rows and adapters. The three tabs are then added in
                                // the order that gives positions 0, 1 and 2.
                                dialoutBl.AfterLoadView();
                                //Add Tab on the ActionBar  
                                AddTabToActionBar(Resource.String.Participant);
                                AddTabToActionBar(Resource.String.Contact);
                                AddTabToActionBar(Resource.String.Participant_Extension);
                            }
                        }
                    ),
                    GetString(Resource.String.ProcessBarText)
                );
            myStatusDialog.Start();
        }

        #endregion
        #region Private Methods

        private void AddTabToActionBar(int labelResourceId)
        {
            var tab = ActionBar.NewTab()
                .SetText(labelResourceId);

            tab.TabSelected += TabOnTabSelected;
            ActionBar.AddTab(tab);

        }

        /// <summary>
        /// Each selection builds a new fragment and nulls the other two fields, so the Reload
        /// methods and SelectAllAddedParticipant touch only the visible tab.
        /// </summary>
        private void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {

            var tab = (ActionBar.Tab)sender;

            switch (tab.Position)
            {
                //Single
                case 0:
                    customActionBar.txtMenu.Visibility = ViewStates.Gone;
                    contactAndGroupDialout = null;
                    participantsDialout = null;

                    singleParticipantDialout = new SingleParticipantDialout(this);
                    showFragment(singleParticipantDialout);
                    break;
                case 1:
                    customActionBar.txtMenu.Visibility = ViewStates.Gone;
                    participantsDialout = null;
                    singleParticipantDialout = null;

                    contactAndGroupDialout = new ContactAndGroupDialout(this);
                    showFragment(contactAndGroupDialout);
                    break;
                case 2:
                    customActionBar.txtMenu.Visibility = ViewStates.Visible;
                    singleParticipantDialout = null;
                    contactAndGroupDialout = null;

                    participantsDialout = new ParticipantsDialout(this);
                    showFragment(participantsDialout);
                    break;
            }
        }

        void showFragment(Fragment obj)
        {
            var transaction = FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.tabFragment, obj);
            transaction.Commit();
        }

        /// <summary>
        /// Anything that is not a ConferenceParticipant is cast to ConferenceContactGroup, so
        /// OtherInfo must be one of those two types. Add does not skip duplicates, so IsChecked
        /// must be the opposite of the row's current state.
        /// </summary>
        public void SelectContactAndGroups(object ContactOrGroup, bool IsChecked)
        {
            if (ContactOrGroup is ConferenceParticipant)
            {
                ConferenceParticipant contact = (ConferenceParticipant)ContactOrGroup;
                if (IsChecked)
                    SelectedContact.Add(contact);
                else
                    SelectedContact.Remove(contact);
            }
            else
            {
                ConferenceContactGroup group = (ConferenceContactGroup)ContactOrGroup;
                if (IsChecked)
                    SelectedGroups.Add(group);
                else
                    SelectedGroups.Remove(group);
            }
        }

        /// <summary>
        /// The menu text then follows the counts: with 4 added participants, 4 selected gives
        /// Unselect All and 3 gives Select All.
        /// </summary>
        public void SelectAddedParticipant(object ContactOrGroup, bool IsChecked)
        {
            ConferenceParticipant contact = (ConferenceParticipant)ContactOrGroup;
            if (IsChecked)
                SelectedConferenceAddedParticipant.Add(contact);
            else
                SelectedConferenceAddedParticipant.Remove(contact);

            if (SelectedConferenceAddedParticipant.Count != ConfereneAddedParticipant.Count)
                customActionBar.txtMenu.Text = GetString(Resource.String.SelectAll);
            else
                customActionBar.txtMenu.Text = GetString(Resource.String.UnselectAll);
        }

        /// <summary>
        /// The menu's current text is the state, compared against the SelectAll string. Selecting
        /// all clears the list before AddRange so no participant appears twice, and both branches
        /// set every row flag to match.
        /// </summary>
        void SelectAllAddedParticipant()
        {
            if (GetString(Resource.String.SelectAll) == customActionBar.txtMenu.Text)
            {
                SelectedConferenceAddedParticipant.Clear();
                SelectedConferenceAddedParticipant.AddRange(ConfereneAddedParticipant);
                contactAndGroupDialoutDetailsForAddedParticipant.ForEach(x => x.IsSelected = true);
                customActionBar.txtMenu.Text = GetString(Resource.String.UnselectAll);
            }
            else
            {
                SelectedConferenceAddedParticipant.Clear();
                contactAndGroupDialoutDetailsForAddedParticipant.ForEach(x => x.IsSelected = false);
                customActionBar.txtMenu.Text = GetString(Resource.String.SelectAll);
            }

            // The adapter is notified only while the participants tab is showing.
            if (participantsDialout != null)
            {
                dialOutAdapterForAddedParticipant.NotifyDataSetChanged();
            }
        }
        #endregion
        /// <summary>
        /// Uses the same shared pause and resume flags as the other screens: the pending progress
        /// bar is resumed only when isPause is false.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!SharedObjects.isPause &&
                SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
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
            // When the user leaves the screen, IsFinishing is true and the BL is dropped instead
            // of being put back in the slot.
            if (!IsFinishing && dialoutBl != null)
            {
                SharedObjects.DialOut = dialoutBl;
            }
            SharedObjects.isPause = false;
        }
    }
}
