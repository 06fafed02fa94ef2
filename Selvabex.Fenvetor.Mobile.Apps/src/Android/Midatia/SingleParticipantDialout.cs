/*
 * Collects one participant's name, email, number, extension and moderator flag and passes them to
 * the dial-out BL held by the host Dialout activity. The host comes from the constructor or, when
 * the fragment is built without one, from the hosting activity in OnCreateView. The button runs
 * the dial inside a StatusDialog task, and its return callback either shows the error resource or
 * calls AfterDialout and resets the form. Views are looked up first, then fonts are applied, then
 * the click handler is attached.
 */
using System;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Text;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Fragment that dials one participant out from the form's fields.
    /// </summary>
    public class SingleParticipantDialout: Fragment
    {
        /// <summary>
        /// Host activity whose public dialoutBl receives every dial request; it stays null until
        /// the constructor or OnCreateView sets it.
        /// </summary>
        private Dialout dialout;
        
        EditText txtParticipantName;
        EditText txtParticipantNumber;
        EditText txtParticipantExt;
        EditText txtParticipantEmail;
        Button btnParticipantDialout;
        CheckBox chkParticipantModerator;

        #region Constructor....
        /// <summary>
        /// With this constructor dialout is left null, so OnCreateView has to fill it from Activity
        /// before the button can be used.
        /// </summary>
        public SingleParticipantDialout()
        {
        }

        public SingleParticipantDialout(Dialout dialout)
        {
            this.dialout = dialout;
        }
        #endregion

        #region Overriden Methods....
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (dialout == null)
            {
                // The 'as' cast gives null when the host is some other activity type, and dialout
                // then stays null.
                dialout = Activity as Dialout;
            }
            var view = inflater.Inflate(Resource.Layout.SingleParticipant, null);
            txtParticipantName = view.FindViewById<EditText>(Resource.Id.txtParticipantName);
            txtParticipantNumber = view.FindViewById<EditText>(Resource.Id.txtParticipantNumber);
            txtParticipantExt = view.FindViewById<EditText>(Resource.Id.txtParticipantExt);
            btnParticipantDialout = view.FindViewById<Button>(Resource.Id.btnParticipantDialout);
            txtParticipantEmail = view.FindViewById<EditText>(Resource.Id.txtParticipantEmail);
            chkParticipantModerator = view.FindViewById<CheckBox>(Resource.Id.chkParticipantModerator);

            // SetCustomFont reads the view fields, so it has to run after every FindViewById
            // above.
            SetCustomFont();

            // Each new view gets its own subscription, because the button is a fresh instance
            // every time the layout is inflated.
            btnParticipantDialout.Click += new EventHandler(BtnParticipantDialout_Click);
            

            return view;
        }
#endregion
        #region Private-Methods....
        /// <summary>
        /// The fields are read inside the task delegate, so edits made before it runs are what get
        /// sent.
        /// </summary>
        void BtnParticipantDialout_Click(object sender, EventArgs e)
        {
            StatusDialog myStatusDialog = new StatusDialog(
                   Activity,
                   new TaskFunction(delegate
                   {
                       // Arguments are passed as name, email, number, extension, then the
                       // moderator flag, so email comes before number here.
                       dialout.dialoutBl.AskToDialoutSingal(
                                                    txtParticipantName.Text,
                                                    txtParticipantEmail.Text,
                                                    txtParticipantNumber.Text,
                                                    txtParticipantExt.Text,
                                                    chkParticipantModerator.Checked);
                   }),
                   new ReturnFunction(
                       delegate(bool networkError, int errorMessage)
                       {
                           // An errorMessage of zero or below falls to the else branch, and only
                           // then is AfterDialout asked to finish the dial.
                           if (errorMessage > 0)
                           {
                               Alert.ShowError(Activity, GetString(errorMessage));
                           }
                           else
                           {
                               // The form is cleared only when AfterDialout reports success, so a
                               // failed dial keeps the input for another try.
                               if (dialout.dialoutBl.AfterDialout())
                               {
                                   txtParticipantName.Text=string.Empty;
                                   txtParticipantEmail.Text = string.Empty;
                                   txtParticipantNumber.Text = string.Empty;
                                   txtParticipantExt.Text = string.Empty;
                                   chkParticipantModerator.Checked = false;
                               }
                           }
                       }
                   ),
                   GetString(Resource.String.ProcessBarText)
               );

            myStatusDialog.Start();
        }

        void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtParticipantName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtParticipantNumber);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtParticipantExt);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtParticipantEmail);
            // Only the button gets the bold font; the four text fields get the normal one.
            CustomisePropertyOfControl.SetCustomiseBoldFont(btnParticipantDialout);
        }
        #endregion
    }
}
