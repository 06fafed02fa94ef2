/*
 * Binds conference summaries to dashboard rows and gives each row a popup menu whose choices are
 * passed to the dashboard business layer. Each row shows the name, a start time or an
 * always-available label, the moderator and participant PINs with a trailing #, and an icon chosen
 * by room type. The menu click handler is attached only when a row is first inflated. Recycled
 * rows just update the position stored in the menu icon's Tag, which the handler reads at click
 * time. isMenuOpen and currentRow are shared by all rows and track the open popup and the row it
 * belongs to.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Content.Res;

using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  
    public class ConferenceAdapter : BaseAdapter<ConferenceInfo>{

        private List<ConferenceInfo> confs;
        private Activity context;
        private BlConferenceDashboard dashboardBL;
        /// <summary>
        /// True when no popup from this adapter is showing. It is set false when one is shown and
        /// back to true on dismiss, so a second tap while a menu is open does not show another.
        /// </summary>
        private bool isMenuOpen = true;
        /// <summary>
        /// Index into confs of the row whose menu was last tapped. -1 means none, and MenuItemClick
        /// ignores clicks while it is -1.
        /// </summary>
        private int currentRow = -1;
        public ConferenceAdapter (Activity context, List<ConferenceInfo> confs, Dictionary<string,string>startTime, BlConferenceDashboard dashboardBL)
        {
            this.context = context;
            this.confs = confs;
            this.dashboardBL = dashboardBL;
        }
  
        public override long GetItemId (int position)
        {
            return position;
        }

        public override ConferenceInfo this [int position] {
            get {
                return confs [position];
            }
        }
       
        public override int Count {
            get {
                return confs.Count;
            }
        }
        /// <summary>
        /// Row text is bound in both branches, but only a newly inflated view gets the menu click
        /// handler, so each view carries one handler however often it is recycled.
        /// </summary>
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            ConferenceInfo conf = confs [position];
            View view = convertView;
            if(view == null) {
				view = context.LayoutInflater.Inflate (Resource.Layout.dashboard_custom_row, null);
				view.FindViewById<TextView> (Resource.Id.txtConferenceName).Text = conf.Name;
                view.FindViewById<TextView> (Resource.Id.txtConferenceTime).Text = GetConferenceTime (conf);
				view.FindViewById<TextView> (Resource.Id.txtConferenceInfo).Text = context.GetString (Resource.String.info_moderator_pin) + " "  + conf.ModeratorPin + "#";
				view.FindViewById<TextView> (Resource.Id.txtParticipantInfo).Text = context.GetString(Resource.String.info_participant_pin) + " "  + conf.ParticipantPin + "#";
				CustomisePropertyOfControl.SetCustomiseBoldFont(view.FindViewById<TextView> (Resource.Id.txtConferenceName));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView> (Resource.Id.txtConferenceTime));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView> (Resource.Id.txtConferenceInfo));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView> (Resource.Id.txtParticipantInfo));
                view.FindViewById<Button>(Resource.Id.btnActive).Visibility = ViewStates.Invisible;

                if (conf.RoomType == ConferenceRoomType.ReservationLess) {
                    view.FindViewById<ImageView> (Resource.Id.imgConfMode).SetImageResource (Resource.Drawable.Alwaysonstatus);
                } else {
                    view.FindViewById<ImageView> (Resource.Id.imgConfMode).SetImageResource (Resource.Drawable.scheduledstatus);
                }

                var menu = view.FindViewById<ImageView> (Resource.Id.menu);
                // The Tag holds the row position instead of the lambda capturing position, because
                // this view may later be recycled for a different row. Example: a view inflated
                // for row 0 and reused for row 7 has Tag 7, so tapping its menu acts on confs[7].
                menu.Tag = position;
                menu.Click += (sender, e) => {
                    currentRow = (int)((ImageView)sender).Tag;
                    // A new PopupMenu is made on each tap, anchored to the icon view captured when
                    // this row was inflated.
                    PopupMenu popupMenu = new PopupMenu (context, menu);
                    if(isMenuOpen){
                        popupMenu.Inflate (Resource.Menu.conference_popup_menu);
                        // Every title is recolored black through a span over its full length, and
                        // then the room-type rules below hide items.
                        for (int i = 0; i < popupMenu.Menu.Size(); i++){
                            IMenuItem item = popupMenu.Menu.GetItem(i); 
                            SpannableString s = new SpannableString (item.TitleFormatted);
                            s.SetSpan (new global::Android.Text.Style.ForegroundColorSpan (global::Android.Graphics.Color.Black),0, s.Length (), 0);
                            item.SetTitle (s);

                            // Reservation-less conferences hide edit and delete, reserved ones
                            // hide change participants, and any other room type keeps all items.
                            if(confs[currentRow].RoomType == ConferenceRoomType.ReservationLess){
                                if(item.ItemId == Resource.Id.popup_edit || item.ItemId == Resource.Id.popup_delete){
                                    item.SetVisible (false);
                                }
                            }
                            
                            if(confs[currentRow].RoomType == ConferenceRoomType.Reserved){
                                if(item.ItemId == Resource.Id.popup_change_participants){
                                    item.SetVisible (false);
                                }
                            }

                        }
                        popupMenu.Show ();
                        // While a popup is already open, the popup made by this tap is never
                        // inflated or shown, yet its handlers below are still attached.
                        isMenuOpen = false;
                    }
                    
                    popupMenu.DismissEvent += ((dismissSender, dismissE) => {
                        isMenuOpen = true;
                    });
                    
                    popupMenu.MenuItemClick += (senderr, ee) => {
                        // Only the edit action resets currentRow to -1. The others leave it
                        // pointing at the tapped row until the next tap overwrites it.
                        if(currentRow != -1){
                            
                            switch (ee.Item.ItemId){
                                case Resource.Id.popup_edit:
                                    dashboardBL.AskToShowEditScheduleview (confs[currentRow]);
                                    currentRow = -1;
                                    break;
                                        
                                case Resource.Id.popup_invite:
                                    dashboardBL.AskToShowInviteView (confs[currentRow]);
                                    break;
                                        
                                // Delete goes through a confirmation dialog first, as does change
                                // participants below; the other actions go straight to the
                                // business layer.
                                case Resource.Id.popup_delete:
                                    showDailog (confs [currentRow]);
                                    break;
                                        
                                case Resource.Id.popup_join:
                                    dashboardBL.AskToShowJoinConferenceView (confs[currentRow]);
                                    break;
                                        
                                case Resource.Id.popup_dialout:
                                    dashboardBL.AskToShowDialoutView (confs[currentRow]);
                                    break;
                                case Resource.Id.popup_change_participants:
                                    showDailogForChangeParticipant (confs [currentRow]);
                                    break;
                                       
                                case Resource.Id.popup_dtmfprofile:
                                    dashboardBL.AskToShowDtmfProfileView (confs[currentRow]);
                                    break;
                            }
                        }
                    };  
                }; 
            }
            else{
				view.FindViewById<TextView> (Resource.Id.txtConferenceName).Text = conf.Name;
                view.FindViewById<TextView> (Resource.Id.txtConferenceTime).Text = GetConferenceTime (conf);
				view.FindViewById<TextView> (Resource.Id.txtConferenceInfo).Text = context.GetString (Resource.String.info_moderator_pin) + " " + conf.ModeratorPin + "#";
				view.FindViewById<TextView> (Resource.Id.txtParticipantInfo).Text = context.GetString (Resource.String.info_participant_pin) + " " + conf.ParticipantPin + "#";
				CustomisePropertyOfControl.SetCustomiseBoldFont(view.FindViewById<TextView> (Resource.Id.txtConferenceName));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView> (Resource.Id.txtConferenceTime));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView> (Resource.Id.txtConferenceInfo));
				CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView> (Resource.Id.txtParticipantInfo));
                view.FindViewById<Button>(Resource.Id.btnActive).Visibility = ViewStates.Invisible;
                 
                if(conf.RoomType == ConferenceRoomType.ReservationLess){
                    view.FindViewById<ImageView>(Resource.Id.imgConfMode).SetImageResource (Resource.Drawable.Alwaysonstatus);
				}else{
                    view.FindViewById<ImageView>(Resource.Id.imgConfMode).SetImageResource (Resource.Drawable.scheduledstatus);
				}
                var menu = view.FindViewById<ImageView> (Resource.Id.menu);
                menu.Tag = position;
			}
            return view;
        }

        /// <summary>
        /// Asks for confirmation before deleting, and back or an outside tap cannot dismiss the
        /// dialog, so the user must press OK or Cancel. OK runs DeleteConference inside a progress
        /// dialog. A positive errorMessage is a string resource id shown as an error; otherwise
        /// AfterDeleteConference runs.
        /// </summary>
        void showDailog (ConferenceInfo deleteCof)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder (context);
            builder.SetCancelable (false);
            builder.SetPositiveButton (Resource.String.Ok, delegate(object sender, DialogClickEventArgs e) { 
                StatusDialog processLogin = new StatusDialog (context,
                                                              () => {
                        dashboardBL.DeleteConference(deleteCof);
                 },
                                                              (bool networkError, int errorMessage) => {
                    if (errorMessage>0){
                        Alert.ShowError (context,context.GetString (errorMessage));
                        return;
                    } else {
                        dashboardBL.AfterDeleteConference();
                    }
                }, context.GetString (Resource.String.progress_dialog_message)
				       );
                processLogin.Start ();
                // The refresh flag is set once Start has been called, regardless of the error
                // check in the completion callback.
                SharedObjects.refresh = true;
            });
            builder.SetNegativeButton (Resource.String.Cancel, (sender, e) => {});
            builder.SetTitle (context.GetString (Resource.String.deletingconfheading));
            builder.SetMessage (context.GetString (Resource.String.deleteconf));
            
            builder.Create ().Show ();
        }

        /// <summary>
        /// Same confirmation flow as showDailog, but OK runs ChangePins for the conference and, on
        /// success, AfterChangePins with the same conference.
        /// </summary>
        void showDailogForChangeParticipant (ConferenceInfo conference)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder (context);
            builder.SetCancelable (false);
            builder.SetPositiveButton (Resource.String.Ok, delegate(object sender, DialogClickEventArgs e) { 
                StatusDialog processLogin = new StatusDialog (context,
                                                              () => {
                        dashboardBL.ChangePins(conference);
                 },
                                                              (bool networkError, int errorMessage) => {
                        if (errorMessage>0){
                            Alert.ShowError (context,context.GetString (errorMessage));
                            return;
                        } else {
                            dashboardBL.AfterChangePins(conference);
                        }
                }, context.GetString (Resource.String.loading_progress)
				       );
                processLogin.Start ();
                // As in showDailog, refresh is set once Start has been called, whatever the
                // completion callback reports.
                SharedObjects.refresh = true;
            });
            builder.SetNegativeButton (Resource.String.Cancel, (sender, e) => {});
            builder.SetTitle (context.GetString (Resource.String.deletingconfheading));
            builder.SetMessage (context.GetString (Resource.String.changePins));
            
            builder.Create ().Show ();
        }
        /// <summary>
        /// Reservation-less rooms show the localized ALWAYS_AVAILABLE text in place of a time;
        /// every other room type shows its formatted StartTime.
        /// </summary>
        string GetConferenceTime (ConferenceInfo conf)
        {
            if (conf.RoomType == ConferenceRoomType.ReservationLess) {
                return OsSpecific.GetString ("ALWAYS_AVAILABLE");
            } else {
                return Utility.GetFormatedDateTime (conf.StartTime);
            }
        }
    }

}
