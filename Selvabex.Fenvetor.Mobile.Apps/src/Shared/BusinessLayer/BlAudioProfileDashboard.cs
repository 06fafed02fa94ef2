/*
 * Feeds the full list of stored audio profiles to a dashboard view and turns its requests into
 * actions. It opens the add or edit screens, building an edit presenter around the chosen profile,
 * and joins a conference by dialing the profile's phone and pin. AddView must be called before
 * ReloadData or AskToJoin, since both use View without a null check.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlAudioProfileDashboard
    {
        private IViewAudioProfileDashboard View;
        /// <summary>
        /// Used only to call GetAllProfiles; its own field values are never read.
        /// </summary>
        private EnAudioProfile tempProfile;

        public BlAudioProfileDashboard()
        {
            tempProfile = new EnAudioProfile();
        }

        public void AddView(IViewAudioProfileDashboard viewAudioProfileDashboard)
        {
            View = viewAudioProfileDashboard;
            View.AudioProfile = tempProfile.GetAllProfiles();
        }
        public void ReloadData()
        {
            View.AudioProfile = tempProfile.GetAllProfiles();
        }
        public void AskToShowAddAudioProfile()
        {
            if (View != null)
            {
                View.ShowAddAudioProfileView();
            }
        }
        public void AskToShowEditAudioProfile(EnAudioProfile audioProfile)
        {
            if (View != null)
            {
                // Edit mode is chosen by passing the profile to the presenter's one-argument
                // constructor.
                View.ShowEditAudioProfileView(new BlAddEditAudioProfile(audioProfile));
            }
        }

        public void AskToJoin(EnAudioProfile audioProfile)
        {
            // The pin goes after two commas, which phone dialers commonly treat as pauses, so
            // "123" and "45#" give "123,,45#".
            string conferenceNumber = audioProfile.Phone + ",," + audioProfile.Pin;
            string response = View.JoinConference(conferenceNumber);
            // A non-empty response from the view is treated as an error message.
            if(!string.IsNullOrEmpty(response))
            View.ShowError(response); 
        }
    }
}
