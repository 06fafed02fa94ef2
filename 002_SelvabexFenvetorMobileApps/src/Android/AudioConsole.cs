/*
 * Hosts the audio console screen for a conference. It receives a BlAudioConsole through
 * SharedObjects, registers itself with it as the IViewAudioConsole, and then forwards user actions
 * to it and redraws when it calls back. Each state-changing button reads ConferenceRunningInfo to
 * choose between a pair of requests (mute/unmute, hold/unhold, lock/unlock, record/stop). It runs
 * the chosen request and its After step through RunFunctionInProcessbar, which checks connectivity
 * and shows errors. The business layer reports back through the shared properties and the Reload
 * and Show methods, which update labels, icons and the participant list. Other screens are opened
 * by storing their business object in a SharedObjects field before StartActivity.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled. Rotating therefore keeps this
    /// instance and its blAudioConsole instead of running OnCreate again.
    /// </summary>
    [Activity(Label = "AudioConsole", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class AudioConsole : Activity, IViewAudioConsole
    {
        /// <summary>
        /// Taken from SharedObjects.AudioConsoleBl in OnCreate. Every button handler and both back
        /// actions call into it.
        /// </summary>
        public BlAudioConsole blAudioConsole;

        #region Shared Properties between Activity and Business Layer
        /// <summary>
        /// Backed directly by the TextView, so this property and ParticipantSearchText work only
        /// after OnCreate has looked up the controls.
        /// </summary>
        public string ConferenceName
        {
            get { return conferenceName.Text; }
            set { conferenceName.Text = value; }
        }

        /// <summary>
        /// Checked together with IsConferenceRunning before any toggle, because the handlers read
        /// its flags to pick which request to send.
        /// </summary>
        public ConferenceLiveDetail ConferenceRunningInfo { get; set; }

        public bool IsConferenceRunning { get; set; }

        /// <summary>
        /// Read by PrintConferenceInfo for its counts, so it must be non-null whenever
        /// IsConferenceRunning is true.
        /// </summary>
        public List<ConferenceLiveParticipant> Participants { get; set; }

        public string ParticipantSearchText
        {
            get
            {
                return searchParticipant.Text;
            }
            set
            {
                searchParticipant.Text = value;
            }
        }

        public List<string> TalkerParticipantsId { get; set; }

        /// <summary>
        /// Read once in OnCreate, after AddView and the start request, to hide the record row.
        /// </summary>
        public bool RecordingDisallowed { get; set; }

        #endregion;

        private TextView conferenceName;
        private TextView searchParticipant;

        private TextView joinAudio;
        private TextView dialOut;
        private TextView more;
        private TextView lblConfNotRunning;
        private Button muteAll;
        private Button holdAll;
        private ImageView lockConference;
        private ImageView recordConference;
        private ImageView stopConference;

        private ListView listviewParticipants;
        private AudioConsoleParticipantsAdapter participantsAdapter;
        /// <summary>
        /// Cleared and rebuilt from its menu resource each time it is opened.
        /// </summary>
        private PopupMenu AudioConsoleMainMenu;

        public void CloseView()
        {
            this.Finish();
        }

        /// <summary>
        /// Lets the business layer post UI updates onto the Android UI thread.
        /// </summary>
        public void ExecuteInMainThread(System.Action action)
        {
            this.RunOnUiThread(action);
        }

        /// <summary>
        /// Button texts and icons show the action a tap will perform. For example, LectureMode true
        /// shows the unmute-all text, and Record true shows the stop icon. When the conference is
        /// not running or its info is null, all four controls reset to their idle text and icons.
        /// </summary>
        public void ReloadConference()
        {
            if (IsConferenceRunning && ConferenceRunningInfo != null)
            {
                if (ConferenceRunningInfo.LectureMode)
                {
                    muteAll.Text = GetString(Resource.String.conference_unmute_all);
                }
                else
                {
                    muteAll.Text = GetString(Resource.String.conference_mute_all);
                }

                if (ConferenceRunningInfo.HoldAll)
                {
                    holdAll.Text = GetString(Resource.String.conference_unhold_all);
                }
                else
                {
                    holdAll.Text = GetString(Resource.String.conference_hold_all);
                }

                if (ConferenceRunningInfo.Record)
                {
                    recordConference.SetImageResource(Resource.Drawable.icon_stop);
                }
                else
                {
                    recordConference.SetImageResource(Resource.Drawable.icon_start);
                }

                if (ConferenceRunningInfo.Locked)
                {
                    lockConference.SetImageResource(Resource.Drawable.icon_lock);
                }
                else
                {
                    lockConference.SetImageResource(Resource.Drawable.icon_unlock);
                }
            }
            else
            {
                recordConference.SetImageResource(Resource.Drawable.icon_start);
                lockConference.SetImageResource(Resource.Drawable.icon_unlock);

                holdAll.Text = GetString(Resource.String.conference_hold_all);
                muteAll.Text = GetString(Resource.String.conference_mute_all);
            }

            PrintConferenceInfo();
        }

        /// <summary>
        /// The first call creates the adapter and binds it to the list. Later calls only notify it,
        /// and skip even that while the adapter reports a menu open, so the list is not redrawn
        /// under it. The header text is refreshed either way.
        /// </summary>
        public void ReloadParticipants()
        {
            if (participantsAdapter != null)
            {
                if (!participantsAdapter.isMenuOpen)
                {
                    participantsAdapter.NotifyDataSetChanged();
                }
            }
            else
            {
                participantsAdapter = new AudioConsoleParticipantsAdapter(this);
                listviewParticipants.Adapter = participantsAdapter;
            }

            PrintConferenceInfo();
        }

        public void ShowDialoutView(BlDialout blDialout)
        {
            // The business object travels through a static SharedObjects field rather than the
            // Intent. This is the same hand-off OnCreate uses to receive AudioConsoleBl, and the
            // other Show...View methods work the same way.
            SharedObjects.DialOut = blDialout;
            var intent = new Intent(this, typeof(Dialout));
            StartActivity(intent);
        }

        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(this, error, null, null, null);
        }

        public void ShowErrorAndClose(string error)
        {
            // The third argument is the dialog callback that finishes this activity once the
            // message is acknowledged.
            SelvabexDialogBox.Show(this, error, null, () => this.Finish(), null);
        }

        public void ShowInviteView(Blinvite inviteBl)
        {
            SharedObjects.InviteBL = inviteBl;
            var intent = new Intent(this, typeof(SendMessage));
            StartActivity(intent);
        }

        public void ShowJoinConferenceView(BlJoinConference blJoinConference)
        {
            SharedObjects.ConferenceDetailBL = blJoinConference;
            var intent = new Intent(this, typeof(Dialin));
            StartActivity(intent);
        }

        public void ShowMessage(string msg)
        {
            SelvabexDialogBox.Show(this, msg, null, null, null);
        }

        public void ShowMessageAndClose(string msg)
        {
            SelvabexDialogBox.Show(this, msg, null, () => this.Finish(), null);
        }

        public void StopAudioConsole()
        {
            // Unlike RunFunctionInProcessbar, this runs the stop without a connectivity check and
            // reports errors through Alert.ShowError. A positive errorMessage is a string resource
            // id; zero or less continues with AfterStopAudioConsole.
            var statusDialog = new StatusDialog(this, () => blAudioConsole.StopAudioConsole(), (bool networkError, int errorMessage) =>
            {
                if (errorMessage > 0)
                    Alert.ShowError(this, GetString(errorMessage));
                else
                    blAudioConsole.AfterStopAudioConsole();
            }, GetString(Resource.String.ProgressBar_DefaultStatus));

            statusDialog.Start();
        }

        public void ShowSettingView(BlAudioConsole blAudioConsole)
        {
            SharedObjects.AudioConsoleBl = blAudioConsole;
            var intent = new Intent(this, typeof(AudioConsoleSetting));
            StartActivity(intent);
        }

        public void ReStartAudioConsole()
        {
            // Same start pair as OnCreate, so it also gets the connectivity check and error
            // dialog.
            RunFunctionInProcessbar(blAudioConsole.StartAudioConsole, blAudioConsole.AfterStartAudioConsole);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            blAudioConsole = (BlAudioConsole)SharedObjects.AudioConsoleBl;
            // The shared slot is emptied right after it is read, so a later reader of
            // AudioConsoleBl gets null instead of this console's object.
            SharedObjects.AudioConsoleBl = null;

            SetContentView(Resource.Layout.AudioConsole);

            // The action bar's back arrow does not finish the activity directly. Like
            // OnBackPressed, it runs the stop sequence through the process bar.
            new CustomActionBar(this, Resource.String.conference_audioconsole, Resource.Drawable.back_arrow_50x50, () =>
            {
                RunFunctionInProcessbar(blAudioConsole.StopAudioConsole, blAudioConsole.AfterStopAudioConsole);
            });

            conferenceName = FindViewById<TextView>(Resource.Id.conferenceNameInfo);
            searchParticipant = FindViewById<TextView>(Resource.Id.searchParticipant);

            joinAudio = FindViewById<TextView>(Resource.Id.JoinAudio);
            dialOut = FindViewById<TextView>(Resource.Id.DialOut);
            more = FindViewById<TextView>(Resource.Id.more);
            muteAll = FindViewById<Button>(Resource.Id.muteAll);
            holdAll = FindViewById<Button>(Resource.Id.holdall);
            lockConference = FindViewById<ImageView>(Resource.Id.lockimage);
            recordConference = FindViewById<ImageView>(Resource.Id.recordimage);
            stopConference = FindViewById<ImageView>(Resource.Id.stopimage);
            listviewParticipants = FindViewById<ListView>(Resource.Id.AudioConsoleParticipants);
            lblConfNotRunning = FindViewById<TextView>(Resource.Id.lblConfNotRunning);

            // All controls are looked up before registering and starting, because the shared
            // properties such as ConferenceName read and write them.
            blAudioConsole.AddView(this);

            RunFunctionInProcessbar(blAudioConsole.StartAudioConsole, blAudioConsole.AfterStartAudioConsole);

            if (RecordingDisallowed)
            {
                FindViewById<LinearLayout>(Resource.Id.llRecord).Visibility = ViewStates.Gone;
            }

            AudioConsoleMainMenu = new PopupMenu(this, more);
            AudioConsoleMainMenu.MenuItemClick += AudioConsoleMainMenu_MenuItemClick;

            joinAudio.Click += JoinAudio_Click;
            dialOut.Click += DialOut_Click;
            more.Click += More_Click;
            muteAll.Click += MuteAll_Click;
            holdAll.Click += HoldAll_Click;
            lockConference.Click += LockConference_Click;
            recordConference.Click += RecordConference_Click;
            stopConference.Click += StopConference_Click;
            searchParticipant.TextChanged += SearchParticipant_TextChanged;
            SetCustomFont();

        }

        private void InflateMoreMenu()
        {
            // Cleared first because Inflate adds items to the existing menu, and the menu is
            // rebuilt on every open.
            AudioConsoleMainMenu.Menu.Clear();
            AudioConsoleMainMenu.Inflate(Resource.Menu.AudioConsoleMainMenu);

            for (int i = 0; i < AudioConsoleMainMenu.Menu.Size(); i++)
            {
                IMenuItem item = AudioConsoleMainMenu.Menu.GetItem(i);
                SpannableString s = new SpannableString(item.TitleFormatted);
                // Wraps each title in a span that forces black text over its full length.
                s.SetSpan(new ForegroundColorSpan(global::Android.Graphics.Color.Black), 0, s.Length(), 0);
                item.SetTitle(s);

                // The participant gate item shows only when the conference is running, its info is
                // present and the ParticipantGate setting is on. The continue skips the second
                // rule for that item.
                if (!IsConferenceRunning || ConferenceRunningInfo == null || !ConferenceRunningInfo.Settings.ParticipantGate)
                {
                    if (item.ItemId == Resource.Id.participant_gate_setting)
                    {
                        item.SetVisible(false);
                        continue;
                    }
                }

                // While the conference is not running, invite is the only item left visible.
                if (!IsConferenceRunning && item.ItemId != Resource.Id.menu_invite)
                {
                    item.SetVisible(false);
                }
            }
        }

        /// <summary>
        /// Each text change asks the business layer to filter and then refreshes the header count.
        /// </summary>
        private void SearchParticipant_TextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            blAudioConsole.SearchParticipants();
            PrintConferenceInfo();
        }

        /// <summary>
        /// Picks one of four header texts. If running with no search text and 5 participants, it
        /// shows the conference_participants string plus " (5)". With search text and 0 matches it
        /// shows the filter message. With search text and 3 matches, "[XXXX]" in the showing string
        /// becomes "3". When not running, it shows the not-running text.
        /// </summary>
        private void PrintConferenceInfo()
        {
            if (IsConferenceRunning)
            {
                if (string.IsNullOrEmpty(searchParticipant.Text))
                {
                    lblConfNotRunning.Text = GetString(Resource.String.conference_participants) + " (" + Participants.Count + ")";
                }
                else if (!string.IsNullOrEmpty(searchParticipant.Text) && Participants.Count == 0)
                {
                    lblConfNotRunning.Text = GetString(Resource.String.filter_participants);
                }
                else
                {
                    lblConfNotRunning.Text = GetString(Resource.String.showing_participants).Replace("[XXXX]", Participants.Count.ToString());
                }
            }
            else
            {
                lblConfNotRunning.Text = GetString(Resource.String.conference_not_running_txt);
            }
        }

        private void AudioConsoleMainMenu_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_item_audioSettings:
                    blAudioConsole.AskToShowSettingView();
                    break;
                case Resource.Id.menu_invite:
                    blAudioConsole.AskToShowInviteView();
                    break;
                case Resource.Id.participant_gate_setting:
                    // The gate opens only after the user confirms; the empty lambda is the cancel
                    // action.
                    SelvabexDialogBox.Show(this, GetString(Resource.String.open_participant_gate_msg), null, () => OpenParticipantGate(), () => { });
                    break;
            }
        }

        private void OpenParticipantGate()
        {
            // Like StopAudioConsole, this goes straight to StatusDialog without the connectivity
            // check.
            var statusDialog = new StatusDialog(this, () => blAudioConsole.RequestToOpenParticipantGate(), (bool networkError, int errorMessage) =>
            {
                if (errorMessage > 0)
                    Alert.ShowError(this, GetString(errorMessage));
                else
                    blAudioConsole.AfterRequestToOpenParticipantGate();
            }, GetString(Resource.String.ProgressBar_DefaultStatus));

            statusDialog.Start();
        }

        private void StopConference_Click(object sender, EventArgs e)
        {
            // Acts only for a running conference with info, and asks for confirmation before
            // requesting the stop.
            if (IsConferenceRunning && ConferenceRunningInfo != null)
            {
                SelvabexDialogBox.Show(this, GetString(Resource.String.QA_StopConferenceWarning), null, () => { RunFunctionInProcessbar(blAudioConsole.RequestToStopRunningConference, blAudioConsole.AfterRequestToStopRunningConference); }, () => { });
            }
        }

        private void RecordConference_Click(object sender, EventArgs e)
        {
            if (IsConferenceRunning && ConferenceRunningInfo != null)
            {
                // The current Record flag picks the request, so a tap reverses the state. The icon
                // itself changes only in ReloadConference; the lock, hold-all and mute-all
                // handlers below follow the same pattern.
                if (ConferenceRunningInfo.Record)
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToStopRecording, blAudioConsole.AfterRequestToStopRecording);
                }
                else
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToStartRecording, blAudioConsole.AfterRequestToStartRecording);
                }
            }
        }

        private void LockConference_Click(object sender, EventArgs e)
        {
            if (IsConferenceRunning && ConferenceRunningInfo != null)
            {
                if (ConferenceRunningInfo.Locked)
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToUnLockConferecne, blAudioConsole.AfterRequestToUnLockConferecne);
                }
                else
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToLockConferecne, blAudioConsole.AfterRequestToLockConferecne);
                }
            }
        }

        private void HoldAll_Click(object sender, EventArgs e)
        {
            if (IsConferenceRunning && ConferenceRunningInfo != null)
            {
                if (ConferenceRunningInfo.HoldAll)
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToUnHoldAllParticipant, blAudioConsole.AfterRequestToUnHoldAllParticipant);
                }
                else
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToHoldAllParticipant, blAudioConsole.AfterRequestToHoldAllParticipant);
                }
            }
        }

        private void MuteAll_Click(object sender, EventArgs e)
        {
            if (IsConferenceRunning && ConferenceRunningInfo != null)
            {
                if (ConferenceRunningInfo.LectureMode)
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToLectureModeStop, blAudioConsole.AfterRequestToLectureModeStop);
                }
                else
                {
                    RunFunctionInProcessbar(blAudioConsole.RequestToLectureModeStart, blAudioConsole.AfterRequestToLectureModeStart);
                }
            }
        }

        private void More_Click(object sender, EventArgs e)
        {
            // Rebuilt right before showing so item visibility matches the current conference
            // state.
            InflateMoreMenu();
            AudioConsoleMainMenu.Show();
        }

        private void DialOut_Click(object sender, EventArgs e)
        {
            blAudioConsole.AskToShowDialoutView();
        }

        private void JoinAudio_Click(object sender, EventArgs e)
        {
            blAudioConsole.AskToShowJoinConferenceView();
        }

        /// <summary>
        /// When a network is connected or connecting, runs the first action through StatusDialog.
        /// The completion callback treats a positive errorMessage as a string resource id to show,
        /// and otherwise runs the second action. With no network, it shows a message whose callback
        /// finishes the activity.
        /// </summary>
        private void RunFunctionInProcessbar(Action functionRunInBackgroun, Action functionRunInMainThread)
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)(global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.ConnectivityService));
            var activeConnection = connectivityManager.ActiveNetworkInfo;

            if ((activeConnection != null) && activeConnection.IsConnectedOrConnecting)
            {
                var statusDialog = new StatusDialog(this, () => functionRunInBackgroun.Invoke(), (bool networkError, int errorMessage) =>
                {
                    if (errorMessage > 0)
                        SelvabexDialogBox.Show(this, this.GetString(errorMessage), null, () => { }, null);
                    else
                        functionRunInMainThread.Invoke();
                }, GetString(Resource.String.ProgressBar_DefaultStatus));

                statusDialog.Start();
            }
            else
            {
                SelvabexDialogBox.Show(this, GetString(Resource.String.No_internet_available), null, () => this.Finish(), null);
            }
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseBoldFont(conferenceName);
            CustomisePropertyOfControl.SetCustomiseNormalFont(searchParticipant);

            CustomisePropertyOfControl.SetCustomiseNormalFont(joinAudio);
            CustomisePropertyOfControl.SetCustomiseNormalFont(dialOut);
            CustomisePropertyOfControl.SetCustomiseNormalFont(more);
            CustomisePropertyOfControl.SetCustomiseNormalFont(muteAll);
            CustomisePropertyOfControl.SetCustomiseNormalFont(holdAll);

            CustomisePropertyOfControl.SetCustomiseBoldFont(lblConfNotRunning);
        }

        public override void OnBackPressed()
        {
            // Does not call base, so Back does not close the screen by itself; it runs the stop
            // sequence instead.
            RunFunctionInProcessbar(blAudioConsole.StopAudioConsole, blAudioConsole.AfterStopAudioConsole);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The pending process-bar resume runs only when the shared isPause flag is false and
            // isResumeRequired is set. isResumeRequired is cleared first so the resume runs once,
            // and isPause is reset afterwards in every case.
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
            // Static flag shared across screens and read by OnResume.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Resets the shared flag so this destroyed screen does not leave it set.
            SharedObjects.isPause = false;
        }


    }
}
