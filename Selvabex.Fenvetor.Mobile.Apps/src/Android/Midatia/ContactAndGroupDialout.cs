/*
 * Shows the contacts-and-groups tab of the dial-out screen: a filterable list whose taps toggle
 * selection, and a button that starts the dial-out in a StatusDialog. The fragment keeps no list
 * data of its own. It reads and writes the host Dialout activity's
 * contactAndGroupDialoutDetailsForContactGroup list and its adapter, and sends every filter change
 * to dialoutBl.AskToFilterContactGroup. The host's ReloadContactGroup sets contactListView.Adapter
 * and warrningMsg directly, so those fields are public and are filled in OnCreateView.
 */
using System;

using Android.App;
using Android.Text;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;

using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class ContactAndGroupDialout : Fragment
    {
        private Dialout dialout;
        public ListView contactListView;
        EditText search;
        public TextView warrningMsg;
        Button btnDialout;
        /// <summary>
        /// Leaves dialout null, and OnCreateView then takes the hosting activity instead; Android
        /// needs a public parameterless constructor to recreate a fragment.
        /// </summary>
        public ContactAndGroupDialout()
        {
        }

        public ContactAndGroupDialout(Dialout dialout)
        {
            this.dialout = dialout;
        }

        #region Override Methods....
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The host must be a Dialout, because dialout.dialoutBl is used right below.
            if (dialout == null)
            {
                dialout = Activity as Dialout;
            }
            var view = inflater.Inflate(Resource.Layout.ContactAndGroup, null);
            contactListView = view.FindViewById<ListView>(Resource.Id.contactListView);
            search = view.FindViewById<EditText>(Resource.Id.search);
            warrningMsg = view.FindViewById<TextView>(Resource.Id.warrningMsg);
            btnDialout = view.FindViewById<Button>(Resource.Id.btnDialout);


            SetCustomFont();
            // Filters once with the box's current text, so the list is filled before the user
            // types anything.
            dialout.dialoutBl.AskToFilterContactGroup(search.Text);
            // Each change filters again with the whole text in the box; the change details in e
            // are not used.
            search.TextChanged += ((object sender, TextChangedEventArgs e) => {
                dialout.dialoutBl.AskToFilterContactGroup(search.Text);
            });

            contactListView.ItemClick+= new EventHandler<AdapterView.ItemClickEventArgs>(ContactListView_ItemClick);

            btnDialout.Click += new EventHandler(BtnDialout_Click);

            return view;
        }

        /// <summary>
        /// The dial-out request is the StatusDialog task. The return callback treats a positive
        /// errorMessage as a string resource id and shows it; otherwise it lets the BL finish with
        /// AfterDialout.
        /// </summary>
        void BtnDialout_Click(object sender, EventArgs e)
        {
            StatusDialog myStatusDialog = new StatusDialog(
                   Activity,
                   new TaskFunction(delegate
                   {
                       dialout.dialoutBl.AskToDialoutContactGroup();
                   }),
                   new ReturnFunction(
                       delegate(bool networkError, int errorMessage)
                       {
                           if (errorMessage > 0)
                           {
                               Alert.ShowError(Activity, GetString(errorMessage));
                           }
                           else
                           {
                               dialout.dialoutBl.AfterDialout();
                           }
                       }
                   ),
                   GetString(Resource.String.ProcessBarText)
               );

            myStatusDialog.Start();
        }

        /// <summary>
        /// Both calls below read the old IsSelected, so the host's selection lists are updated
        /// before the row model flips. For example, a row with IsSelected false adds its OtherInfo
        /// to SelectedContact or SelectedGroups and then becomes true. e.Position indexes the
        /// host's combined groups-then-contacts list, so the shown adapter must be built over that
        /// same list.
        /// </summary>
        void ContactListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var obj = dialout.contactAndGroupDialoutDetailsForContactGroup[e.Position];
            dialout.SelectContactAndGroups(obj.OtherInfo, !obj.IsSelected);
            obj.IsSelected = (!obj.IsSelected);
            dialout.dialOutAdapterForContactAndGroup.NotifyDataSetChanged();
        }
        #endregion

        #region Private Methods....
        void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(search);
            CustomisePropertyOfControl.SetCustomiseNormalFont(warrningMsg);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnDialout);
        }
        #endregion
    }
}
