/*
 * Acts as the presenter between an audio profile form and an EnAudioProfile entity. The
 * constructor chosen fixes add or edit mode. AddView must run first, because every other method
 * reads or writes the view. Each save or delete validates the form, copies the form fields into
 * the entity and asks the entity to persist itself. It then closes the view on success or shows a
 * localized error on failure.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlAddEditAudioProfile
    {
        /// <summary>
        /// In add mode this is a new empty profile. The same object also performs the AddProfile,
        /// EditProfile and DeleteProfile calls on itself.
        /// </summary>
        private EnAudioProfile audioProfile;
        private IViewAddEditAudioProfile view;
        /// <summary>
        /// Set once by the constructor. True means only AddAudioProfile does anything; false means
        /// only EditAudioProfile and DeleteAudioProfile do.
        /// </summary>
        private readonly bool IsNewProfileBl;
        public BlAddEditAudioProfile()
        {
            audioProfile = new EnAudioProfile();
            IsNewProfileBl = true;
        }

        public BlAddEditAudioProfile(EnAudioProfile enAudioProfile)
        {
            audioProfile = enAudioProfile;
            IsNewProfileBl = false;
        }
        /// <summary>
        /// Fills the form from the profile. In add mode the form shows whatever values a new
        /// EnAudioProfile starts with.
        /// </summary>
        public void AddView(IViewAddEditAudioProfile iViewAddEditAudioProfile)
        {
            view = iViewAddEditAudioProfile;
            view.Name = audioProfile.Name;
            view.Phone = audioProfile.Phone;
            view.Pin = audioProfile.Pin;
        }

        public void AddAudioProfile()
        {
            if (IsNewProfileBl)
            {
                // Validation runs before the copy because ValidateInput may append '#' to
                // view.Pin, and the stored Pin must be that rewritten value.
                if (ValidateInput())
                {
                    audioProfile.Name = view.Name;
                    audioProfile.Phone = view.Phone;
                    audioProfile.Pin = view.Pin;
                    // On failure CloseView is not called, so the form stays with its values and
                    // the error message.
                    if (audioProfile.AddProfile(audioProfile))
                    {
                        view.CloseView();
                    }
                    else
                    {
                        view.ShowError(OsSpecific.GetString("MSG_ADD_AUDIO_PROFILE_FAIL")+OsSpecific.GetString("INTERNAL_ERRRO"));
                    }
                }
            }
            
        }
        public void EditAudioProfile()
        {
            if (!IsNewProfileBl)
            {
                // Same order as in add mode: ValidateInput may rewrite the pin before it is copied
                // into the existing entity.
                if (ValidateInput())
                {
                    audioProfile.Name = view.Name;
                    audioProfile.Phone = view.Phone;
                    audioProfile.Pin = view.Pin;
                    if (!audioProfile.EditProfile(audioProfile))
                    {
                        view.ShowError(OsSpecific.GetString("MSG_EDIT_AUDIO_PROFILE_FAIL") + OsSpecific.GetString("INTERNAL_ERRRO"));
                    }
                    else
                    {
                        view.CloseView();
                    }
                }
            }
        }
        public void DeleteAudioProfile()
        {
            if (!IsNewProfileBl)
            {
                // A blank or missing ProfileId makes this a silent no-op: no delete call, no
                // message, and the view stays open.
                if (!string.IsNullOrEmpty(audioProfile.ProfileId) && !string.IsNullOrWhiteSpace(audioProfile.ProfileId))
                {
                    if (audioProfile.DeleteProfile(audioProfile.ProfileId))
                    {
                        view.CloseView();
                    }
                    else
                    {
                        view.ShowError(OsSpecific.GetString("MSG_DELETE_AUDIO_PROFILE_FAIL") + OsSpecific.GetString("INTERNAL_ERRRO"));
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, showing only that one
        /// message. Name, phone and pin must all be non-blank, and the phone may not contain '#'.
        /// </summary>
        public bool ValidateInput()
        {
            if (string.IsNullOrEmpty(view.Name) || string.IsNullOrWhiteSpace(view.Name))
            {
                view.ShowError(OsSpecific.GetString("MSG_SPECIFY_AUDIO_PROFILE_NAME"));
                return false;
            }
            if (string.IsNullOrEmpty(view.Phone) || string.IsNullOrWhiteSpace(view.Phone))
            {
                view.ShowError(OsSpecific.GetString("MSG_SPECIFY_DIAL_IN_NO"));
                return false;
            }
            else
            {
                if (view.Phone.Contains("#"))//Code of Pin No.
                {
                    view.ShowError(OsSpecific.GetString("MSG_SPECIFY_VALID_DIAL_IN_NO"));
                    return false;
                }
            }
            if (string.IsNullOrEmpty(view.Pin) || string.IsNullOrWhiteSpace(view.Pin))
            {
                view.ShowError(OsSpecific.GetString("MSG_SPECIFY_PIN"));
                return false;
            }
            else
            {
                if (view.Pin.Contains("#"))//Code of Pin No keypad key is given
                {
                    // A pin containing '#' passes only if it has exactly one and it is the last
                    // character. "1234#" passes, "12#34" fails because the index 2 is not the
                    // length minus one (4), and "12##" fails because the first index 2 differs
                    // from the last index 3.
                    if (view.Pin.IndexOf("#") != view.Pin.LastIndexOf("#") || view.Pin.IndexOf("#") != (view.Pin.Length - 1))
                    {
                        view.ShowError(OsSpecific.GetString("MSG_SPECIFY_VALID_PIN"));
                        return false;
                    }
                }
                else
                {
                    if (!view.Pin.EndsWith("#"))//if pin not end with the '#' key then add the end with the '#'
                    {
                        // Written back into the view, so the caller's later copy of view.Pin
                        // stores it. For example "1234" becomes "1234#".
                        view.Pin = view.Pin + "#";
                    }
                }               
            }
            return true;
        }
    }
}
