/*
 * Loads the DTMF key bindings of a conference and hands them to a view, either as the participant
 * profile alone (built from a user and a PIN) or as both participant and moderator profiles (built
 * from a conference). Which constructor was used decides the mode: AddView marks the view
 * participant-only when a user is present, and RequestGetDtmfProfile branches on the same test.
 * RequestGetDtmfProfile stores a result code and fills the view lists, and
 * AfterRequestGetDtmfProfile must run after it to show an error or reload. FilterDtmfProfile
 * narrows the view lists, using the stored profiles as the unfiltered source.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    public class BlDtmfProfile
    {
        #region Private Members
        private EnUser user;
        private EnConference conference;
        private IViewDtmfProfile view;
        /// <summary>
        /// Carries the outcome of RequestGetDtmfProfile to AfterRequestGetDtmfProfile, so the two
        /// must be called in that order.
        /// </summary>
        private ResponseCode actionResult;

        private string pin;

        /// <summary>
        /// The profiles as last loaded; filtering and loading put copies into the view, so these
        /// lists keep every binding.
        /// </summary>
        private ConferenceDtmfProfile modratorDtmf;
        private ConferenceDtmfProfile participantDtmf;
        #endregion

        #region Constructors

        public BlDtmfProfile(EnUser user, string conferencePin)
        {
            this.user = user;
            this.pin = conferencePin;
        }

        public BlDtmfProfile(EnConference conference)
        {
            this.conference = conference;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must be called before the request and filter methods, which write to view without a null
        /// check.
        /// </summary>
        public void AddView(IViewDtmfProfile view)
        {
            this.view = view;
            view.ForParticipantOnly = this.user != null;
        }

        public void RequestGetDtmfProfile()
        {
            if (this.user != null)
            {
                // User mode fetches only the participant profile, looked up by the conference PIN;
                // on failure the view lists are left untouched.
                this.actionResult = this.user.GetConferenceDtmfProfile(this.pin, out this.participantDtmf);
                
                if (this.actionResult == ResponseCode.Ok && this.participantDtmf != null)
                {
                    // This mode loads no moderator profile, so the moderator list is set to null.
                    view.ModeratorDtmfProfile = null;
                    if (this.participantDtmf != null)
                    {
                        if (this.participantDtmf.Bindings != null)
                        {
                            // A copy is handed over so the Clear and Add calls made while
                            // filtering the view list do not change Bindings; null Bindings give
                            // an empty list.
                            view.ParticipantDtmfProfile = new List<ConferenceDtmfBinding>(this.participantDtmf.Bindings);
                        }
                        else 
                        {
                            view.ParticipantDtmfProfile = new List<ConferenceDtmfBinding>();   
                        }
                    }
                }
            }
            else
            {
                // In the conference form, actionResult comes from the profile load. Any profile
                // from an earlier successful load stays in use.
                this.actionResult = this.conference.LoadDtmfProfile();
                if (this.actionResult == ResponseCode.Ok)
                {
                    this.participantDtmf = this.conference.GetParticipantDtmfProfile();
                    this.modratorDtmf = this.conference.GetModeratorDtmfProfile();
                }

                if (this.participantDtmf != null)
                {
                    if (this.participantDtmf.Bindings != null)
                    {
                        view.ParticipantDtmfProfile = new List<ConferenceDtmfBinding>(this.participantDtmf.Bindings);
                    }
                    else
                    {
                        view.ParticipantDtmfProfile = new List<ConferenceDtmfBinding>();
                    }
                }

                if (this.modratorDtmf != null)
                {
                    if (this.modratorDtmf.Bindings != null)
                    {
                        view.ModeratorDtmfProfile = new List<ConferenceDtmfBinding>(this.modratorDtmf.Bindings);
                    }
                    else
                    {
                        view.ModeratorDtmfProfile = new List<ConferenceDtmfBinding>();
                    }
                }
            }
        }

        public void AfterRequestGetDtmfProfile()
        {
            if (this.actionResult != ResponseCode.Ok)
            {
                // The enum is appended to the localized text, so a failure shows that text
                // followed by the code's name, such as ConfNotFound.
                view.ShowError(OsSpecific.GetString("MSG_DTMF_LOAD_ERROR") + this.actionResult);
            }
            else
            {
                view.ReloadData();
            }
        }

        /// <summary>
        /// With no loaded profile or no bindings it returns without reloading. The key is
        /// lowercased and compared with each action's description, also lowercased, and with the
        /// raw digits. For example, "Mute" matches a binding described as "Mute all", and "1"
        /// matches digits "*1". A blank key restores a full copy.
        /// </summary>
        public void FilterDtmfProfile(String filterKey, bool modratorProfile)
        {
            if (modratorProfile)
            {
                if (this.modratorDtmf == null || this.modratorDtmf.Bindings == null)
                {
                    return;
                }

                if (this.modratorDtmf.Bindings != null)
                {
                    if (string.IsNullOrWhiteSpace(filterKey))
                    {
                        view.ModeratorDtmfProfile = new List<ConferenceDtmfBinding>(this.modratorDtmf.Bindings);
                    }
                    else
                    {
                        // The moderator list can be null here because user mode sets it so, and
                        // Clear needs a list.
                        if (view.ModeratorDtmfProfile == null)
                        {
                            view.ModeratorDtmfProfile = new List<ConferenceDtmfBinding>();
                        }
                        view.ModeratorDtmfProfile.Clear();

                        filterKey = filterKey.ToLower();
                        foreach (var item in this.modratorDtmf.Bindings)
                        {
                            if (Utility.GetConfDtmfActionDescription(item.Action).ToLower().Contains(filterKey) || item.Digits.Contains(filterKey))
                            {
                                view.ModeratorDtmfProfile.Add(item);
                            }
                        }
                    }
                }
            }
            else
            {
                if (this.participantDtmf == null || this.participantDtmf.Bindings == null)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(filterKey))
                {
                    view.ParticipantDtmfProfile = new List<ConferenceDtmfBinding>(this.participantDtmf.Bindings);
                }
                else
                {
                    if (view.ParticipantDtmfProfile == null)
                    {
                        view.ParticipantDtmfProfile = new List<ConferenceDtmfBinding>();
                    }
                    view.ParticipantDtmfProfile.Clear();

                    filterKey = filterKey.ToLower();
                    foreach (var item in this.participantDtmf.Bindings)
                    {
                        if (Utility.GetConfDtmfActionDescription(item.Action).ToLower().Contains(filterKey) || item.Digits.Contains(filterKey))
                        {
                            view.ParticipantDtmfProfile.Add(item);
                        }
                    }
                }
            }
            // Reached from both branches once the list is rebuilt, so the view redraws after every
            // filter that had a profile to work on.
            view.ReloadData();
        }
        #endregion
    }
}
