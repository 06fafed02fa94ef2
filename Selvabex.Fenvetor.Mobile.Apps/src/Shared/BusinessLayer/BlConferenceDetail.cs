/*
 * Drives a conference detail screen: the constructor supplies the conference and user, AddView
 * binds a view and fills it, and the Ask methods build the next screen's logic object and hand it
 * to that view. Reservation-less rooms show an always-available label instead of a start time and
 * cannot open the schedule editor. AddView must run before any other method, because they all use
 * the stored view.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlConferenceDetail
    {
        private EnConference conference;
        private EnUser user;
        private IViewConferenceDetail conferenceDetailView;

        public BlConferenceDetail()
        {
        }
        public BlConferenceDetail(EnConference conference, EnUser user)
        {
            this.conference = conference;
            this.user = user;
        }
        /// <summary>
        /// Sets the view's conference and start text before ShowDetail, so the view already has
        /// both filled when it renders.
        /// </summary>
        public void AddView(IViewConferenceDetail view)
        {
            conferenceDetailView = view;
            conferenceDetailView.Conf = conference;
			if (conferenceDetailView.Conf.RoomType == ConferenceRoomType.ReservationLess)
			{
                conferenceDetailView.StartTime = OsSpecific.GetString("ALWAYS_AVAILABLE");
			}
            else
            {
                conferenceDetailView.StartTime = Utility.GetFormatedDateTime(conferenceDetailView.Conf.StartTime);
            }
            conferenceDetailView.ShowDetail();
        }
       
		
        /// <summary>
        /// Repeats AddView's field updates on the bound view but does not call ShowDetail.
        /// </summary>
        public void RelaodData()
        {
            conferenceDetailView.Conf = conference;
			if (conferenceDetailView.Conf.RoomType == ConferenceRoomType.ReservationLess)
			{
				conferenceDetailView.StartTime = OsSpecific.GetString("ALWAYS_AVAILABLE");
			}
			else
			{
				conferenceDetailView.StartTime = Utility.GetFormatedDateTime(conferenceDetailView.Conf.StartTime);
			}
        }

        public void AskToShowInviteView()
        {
			Blinvite admin = new Blinvite(conference,user);
			conferenceDetailView.ShowInviteView(admin);
            
        }

        public void AskToShowEditScheduleview()
        {
			// Schedule editing gets conference.GetClone() instead of the stored conference, while
			// the invite and join screens get the stored object itself.
			if(ValidateForEditSchedule())
			{
				BlScheduleEditConference admin = new BlScheduleEditConference(user, conference.GetClone());
				conferenceDetailView.ShowEditScheduleView (admin);
			}
        }
		private bool ValidateForEditSchedule()
		{
			if (conference.RoomType == ConferenceRoomType.ReservationLess)
			{
				conferenceDetailView.ShowMessage(OsSpecific.GetString ("MSG_RL_NOT_EDIT"));
				return false;
			}
			return true;
		}
		public void AskToShowJoinConferenceView()
		{
			conferenceDetailView.ShowJoinConferenceView (new BlJoinConference (conference, user));
		}
    }
}
