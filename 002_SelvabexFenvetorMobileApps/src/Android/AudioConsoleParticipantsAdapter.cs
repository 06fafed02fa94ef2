/*
 * Binds the audio console's live conference participants to list rows, showing each one's name and
 * number, role and status, mute state, call direction, and an animation while they are talking.
 * Each row has a menu button that opens a popup of actions allowed for that participant, and a
 * button that toggles mute. Both buttons store the tapped participant in selectedParticipant
 * before any request runs. RunFunctionInProcessbar and RenameParticipant then pass that
 * participant to a business-layer request inside a StatusDialog, whose completion callback either
 * shows an error or runs the matching "After" method. Closing the popup clears isMenuOpen and
 * reloads the participants.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using System;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Keeps no list of its own: Count, the indexer and GetView all read audioConsole.Participants
    /// directly, so changes to that list appear on the next bind.
    /// </summary>
    public class AudioConsoleParticipantsAdapter : BaseAdapter<ConferenceLiveParticipant>
    {
        /// <summary>
        /// Holds the same object as audioConsole, typed as Activity for inflating layouts, reading
        /// strings and owning dialogs.
        /// </summary>
        private Activity context;
        /// <summary>
        /// Written by the row button handlers from the tapped row's Tag, and read later by
        /// RunFunctionInProcessbar and RenameParticipant. A request therefore acts on the most
        /// recently tapped participant.
        /// </summary>
        private ConferenceLiveParticipant selectedParticipant;
        /// <summary>
        /// Overwritten on every bind of a talking row, so it only ever refers to the last animation
        /// started.
        /// </summary>
        private AnimationDrawable talkingParticipantAnimation;
        private AudioConsole audioConsole;
        /// <summary>
        /// True from Show until the popup is dismissed; public so other code can read it.
        /// </summary>
        public bool isMenuOpen = false;
        public AudioConsoleParticipantsAdapter(AudioConsole audioConsole)
        {
            this.context = audioConsole;
            this.audioConsole = audioConsole;
        }

        public override ConferenceLiveParticipant this[int position]
        {
            get { return audioConsole.Participants[position]; }
        }

        public override int Count
        {
            get { return audioConsole.Participants.Count; }
        }

        public override long GetItemId(int position)
        {
            // The id is only the position, so it follows the row slot and not the participant when
            // the list changes order.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            var participant = audioConsole.Participants[position];
            ImageView moreMenu = null;
            // Handlers are attached only when a row is first inflated. Recycled rows keep their
            // original handlers, which is why the handlers find their participant from the button
            // Tag instead of a captured position.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.participant_item, null);
                moreMenu = view.FindViewById<ImageView>(Resource.Id.moreMenu);
                moreMenu.Tag = position;
                moreMenu.Click += (sender, e) =>
                {
                    global::Android.Widget.PopupMenu appllications = new global::Android.Widget.PopupMenu(context, moreMenu);
                    appllications.Inflate(Resource.Menu.participant_menu);

                    // Wraps every item title in a span coloured black across its full length
                    // before the menu is shown.
                    for (int i = 0; i < appllications.Menu.Size(); i++)
                    {
                        IMenuItem item = appllications.Menu.GetItem(i);
                        SpannableString spanString = new SpannableString(item.TitleFormatted);
                        spanString.SetSpan(new ForegroundColorSpan(global::Android.Graphics.Color.Black), 0, spanString.Length(), 0);
                        item.SetTitle(spanString);
                    }
                    int selectedPosition = (int)(sender as ImageView).Tag;
                    selectedParticipant = audioConsole.Participants[selectedPosition];
                    // All items start hidden and are then shown by rule. Example: a connected,
                    // muted presenter gets drop, rename, operator assistance and unmute, but not
                    // hold, because hold needs Mute to be false.
                    for (int i = 0; i < appllications.Menu.Size(); i++)
                    {
                        appllications.Menu.GetItem(i).SetVisible(false);
                    }
                    appllications.Menu.FindItem(Resource.Id.menu_drop_participant).SetVisible(true);
                    appllications.Menu.FindItem(Resource.Id.menu_rename).SetVisible(true);
                    if (selectedParticipant.Type == ConferenceParticipantType.Presenter)
                    {
                        appllications.Menu.FindItem(Resource.Id.menu_oper_assistance).SetVisible(true);
                    }
                    // Disconnected or Dialing participants get only drop and rename, plus operator
                    // assistance if they are a presenter.
                    if (selectedParticipant.Status != ConferenceParticipantStatus.Disconnected && selectedParticipant.Status != ConferenceParticipantStatus.Dialing)
                    {
                        // Unmute is offered whenever the participant is muted. Mute is offered
                        // only if they are not muted and not in IncomingFailed, Hold or OnHold.
                        if (selectedParticipant.Mute)
                        {
                            appllications.Menu.FindItem(Resource.Id.menu_unmute).SetVisible(true);

                        }
                        else if (selectedParticipant.Status != ConferenceParticipantStatus.IncomingFailed && selectedParticipant.Status != ConferenceParticipantStatus.Hold && selectedParticipant.Status != ConferenceParticipantStatus.OnHold)
                        {
                            appllications.Menu.FindItem(Resource.Id.menu_mute).SetVisible(true);
                        }

                        // Unhold is offered for OnHold. Hold is offered only to unmuted
                        // participants who are neither IncomingFailed nor Hold.
                        if (selectedParticipant.Status == ConferenceParticipantStatus.OnHold)
                        {
                            appllications.Menu.FindItem(Resource.Id.menu_unhold).SetVisible(true);
                        }
                        else if (selectedParticipant.Status != ConferenceParticipantStatus.IncomingFailed && selectedParticipant.Status != ConferenceParticipantStatus.Hold && selectedParticipant.Mute == false)
                        {
                            appllications.Menu.FindItem(Resource.Id.menu_hold).SetVisible(true);
                        }
                    }
                    // Each tap builds a new PopupMenu, so these subscriptions never stack on one
                    // menu.
                    appllications.MenuItemClick += ParticipantMenu_MenuItemClick;
                    appllications.DismissEvent += ParticipantMenu_DismissEvent;
                    appllications.Show();
                    isMenuOpen = true;
                };
                var muteunmute = view.FindViewById<ImageView>(Resource.Id.muteUnMute);

                // Unlike the popup, this toggle applies no status checks: a muted participant is
                // sent an unmute request, and any other participant is sent a mute request.
                muteunmute.Click += (sender, e) =>
                {
                    int selectedPosition = (int)(sender as ImageView).Tag;
                    selectedParticipant = audioConsole.Participants[selectedPosition];
                    if (selectedParticipant.Mute)
                    {
                        RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToUnMuteParticipant, audioConsole.blAudioConsole.AfterRequestToUnMuteParticipant);
                    }
                    else
                    {
                        RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToMuteParticipant, audioConsole.blAudioConsole.AfterRequestToMuteParticipant);
                    }
                };
            }
            else
            {
                // A recycled row keeps its existing handlers, so only the position Tag needs
                // refreshing. The mute button's Tag is refreshed further below.
                view.FindViewById<ImageView>(Resource.Id.moreMenu).Tag = position;
            }
            view.FindViewById<TextView>(Resource.Id.name).Text = GetNameAndNumber(participant);
            view.FindViewById<TextView>(Resource.Id.status).Text = GetStatus(participant);

            // Both branches set the Tag as well as the image, so the mute handler on a recycled
            // row resolves the right participant.
            if (participant.Mute)
            {
                view.FindViewById<ImageView>(Resource.Id.muteUnMute).SetImageResource(Resource.Drawable.console_participant_mute_button_variant);
                view.FindViewById<ImageView>(Resource.Id.muteUnMute).Tag = position;
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.muteUnMute).SetImageResource(Resource.Drawable.console_participant_unmute_button_variant);
                view.FindViewById<ImageView>(Resource.Id.muteUnMute).Tag = position;
            }

            // This is set on every bind, so a recycled row that showed the talking animation goes
            // back to a direction icon unless the check below applies again.
            if (participant.IsInbound)
            {
                view.FindViewById<ImageView>(Resource.Id.phonefIcon).SetImageResource(Resource.Drawable.online_arrow); // resource of inbound 
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.phonefIcon).SetImageResource(Resource.Drawable.out_going_ico);//resource of outbound
            }

            // Find returns the default value when nothing matches, so a non-null result means this
            // participant's CallId is in the talker list. In that case the animated drawable
            // replaces the direction icon.
            if (audioConsole.TalkerParticipantsId.Find(x => x == participant.CallId) != null)
            {
                talkingParticipantAnimation = (AnimationDrawable)context.Resources.GetDrawable(Resource.Drawable.online);
                view.FindViewById<ImageView>(Resource.Id.phonefIcon).SetImageDrawable(talkingParticipantAnimation);
                talkingParticipantAnimation.Start();
            }


            return view;
        }

        /// <summary>
        /// Reloading only after the popup closes keeps the list from rebinding while a menu is
        /// open.
        /// </summary>
        private void ParticipantMenu_DismissEvent(object sender, global::Android.Widget.PopupMenu.DismissEventArgs e)
        {
            isMenuOpen = false;
            audioConsole.ReloadParticipants();
        }

        /// <summary>
        /// Drop and operator assistance first ask for confirmation. The empty second callback means
        /// declining sends nothing. The other items act at once on selectedParticipant.
        /// </summary>
        private void ParticipantMenu_MenuItemClick(object sender, global::Android.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_drop_participant:
                    SelvabexDialogBox.Show(context, context.GetString(Resource.String.MsgDropParticipantQuestion), null, () =>
                    {
                        RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToDropParticipant, audioConsole.blAudioConsole.AfterRequestToDropParticipant);
                    }, () => { });
                    break;

                case Resource.Id.menu_hold:
                    RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToHoldParticipant, audioConsole.blAudioConsole.AfterRequestToHoldParticipant);
                    break;
                case Resource.Id.menu_mute:
                    RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToMuteParticipant, audioConsole.blAudioConsole.AfterRequestToMuteParticipant);
                    break;
                case Resource.Id.menu_rename:
                    RenameParticipant();
                    break;
                case Resource.Id.menu_oper_assistance:
                    SelvabexDialogBox.Show(context, context.GetString(Resource.String.MsgForOperAssistanceQuestion), null, () =>
                    {
                        RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToOperatorAssistanceParticipant, audioConsole.blAudioConsole.AfterRequestToOperatorAssistanceParticipant);

                    }, () => { });
                    break;
                case Resource.Id.menu_unhold:
                    RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToUnHoldParticipant, audioConsole.blAudioConsole.AfterRequestToUnHoldParticipant);
                    break;
                case Resource.Id.menu_unmute:
                    RunFunctionInProcessbar(audioConsole.blAudioConsole.RequestToUnMuteParticipant, audioConsole.blAudioConsole.AfterRequestToUnMuteParticipant);
                    break;
            }
        }

        /// <summary>
        /// Runs the request in the StatusDialog's background step with the current
        /// selectedParticipant. The result callback then either shows an error or runs the "After"
        /// action.
        /// </summary>
        private void RunFunctionInProcessbar(Action<ConferenceLiveParticipant> functionRunInBackgroun, Action functionRunInMainThread)
        {
            StatusDialog statusDialog = new StatusDialog(context, () =>
            {
                functionRunInBackgroun(selectedParticipant);

            }, (bool networkError, int errorMessage) =>
            {
                // A positive errorMessage is a string resource id naming the failure. Zero or less
                // counts as success.
                if (errorMessage > 0)
                {
                    Alert.ShowError(context, context.GetString(errorMessage));
                }
                else
                {
                    functionRunInMainThread();

                }
            }, context.GetString(Resource.String.MsgSubmittingRequest));
            statusDialog.Start();
        }
        /// <summary>
        /// Uses the caller's number for inbound calls and the called number for outbound calls.
        /// Example: inbound, name "Desk", caller "5550100" gives "Desk (5550100)". A blank or
        /// whitespace name gives just "5550100".
        /// </summary>
        private string GetNameAndNumber(ConferenceLiveParticipant parti)
        {
            if (parti.IsInbound)
            {
                if (string.IsNullOrWhiteSpace(parti.Name))
                    return parti.CallerPhone;
                else
                    return parti.Name + " (" + parti.CallerPhone + ")";
            }
            else
            {
                if (string.IsNullOrWhiteSpace(parti.Name))
                    return parti.CalledPhone;
                else
                    return parti.Name + " (" + parti.CalledPhone + ")";
            }
        }
        /// <summary>
        /// Builds the role label and the readable status joined by " | ", e.g. "&lt;Moderator
        /// text&gt; | &lt;status text&gt;" for a presenter. Every other type uses the attendee
        /// label.
        /// </summary>
        private string GetStatus(ConferenceLiveParticipant parti)
        {
            string type = context.GetString(Resource.String.ParticipantType_Attendee);
            if (parti.Type == ConferenceParticipantType.Presenter)
            {
                type = context.GetString(Resource.String.ParticipantType_Moderator);
            }
            type = type + " | " + Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetConferenceParticipantStatus(parti.Status);
            return type;
        }
        /// <summary>
        /// Opens a dialog prefilled with the selected participant's current name. OK sends the
        /// edited text through the same StatusDialog pattern as RunFunctionInProcessbar.
        /// </summary>
        private void RenameParticipant()
        {
            var renameDialog = new Dialog(context);
            renameDialog.SetContentView(Resource.Layout.dialog_rename);
            renameDialog.SetTitle(Resource.String.DialogHeading_RenameParticipant);
            var txtName = renameDialog.FindViewById<TextView>(Resource.Id.txtName);
            txtName.Text = selectedParticipant.Name;
            var txtDismiss = renameDialog.FindViewById<TextView>(Resource.Id.cancelRenameDialog);
            var txtOk = renameDialog.FindViewById<TextView>(Resource.Id.okRenameDialog);
            CustomisePropertyOfControl.SetCustomiseNormalFont(renameDialog.FindViewById<TextView>(Resource.Id.txtName));
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtDismiss);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtOk);
            txtOk.Click += delegate
            {
                StatusDialog statusDialog = new StatusDialog(context, () =>
                {
                    // The new name is read from the dialog's text field when the background step
                    // runs.
                    audioConsole.blAudioConsole.RequestToRenameParticipant(selectedParticipant, renameDialog.FindViewById<TextView>(Resource.Id.txtName).Text);
                }, (bool networkError, int errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(context, context.GetString(errorMessage));
                    }
                    else
                    {

                        audioConsole.blAudioConsole.AfterRequestToRenameParticipant();

                    }
                }, context.GetString(Resource.String.MsgSubmittingRequest));
                statusDialog.Start();
                // The rename dialog closes as soon as the request starts. Success or failure is
                // reported only through the status dialog callback.
                renameDialog.Dismiss();
            };
            txtDismiss.Click += (sender, e) => renameDialog.Dismiss();
            renameDialog.Show();
        }
    }
}
