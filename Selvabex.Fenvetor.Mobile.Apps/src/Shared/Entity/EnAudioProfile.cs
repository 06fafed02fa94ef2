/*
 * Keeps a list of audio profiles, each a name, phone and PIN, stored through DAL. Every add, edit
 * or delete reads the whole list with DAL.GetAudioProfileList, changes it in memory, writes it all
 * back with DAL.SaveAudioProfile and returns that save's result. The methods work on their
 * argument and the stored list, not on this instance's fields.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Entity
{
    [Serializable()]
    public class EnAudioProfile
    {
        public string ProfileId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Pin { get; set; }

        public EnAudioProfile() { }
        public EnAudioProfile(string name, string phone, string pin)
        {
            Name = name;
            Phone = phone;
            Pin = pin;
        }

        /// <summary>
        /// Returns false without touching storage when any field is null, empty or whitespace only.
        /// Duplicates are not checked, so adding the same details twice stores two entries with
        /// different ids.
        /// </summary>
        public bool AddProfile(EnAudioProfile audioProfile)
        {
            if (string.IsNullOrWhiteSpace(audioProfile.Name) || string.IsNullOrWhiteSpace(audioProfile.Phone) || string.IsNullOrWhiteSpace(audioProfile.Pin))
            {
                return false;
            }

            // Any ProfileId already on the argument is replaced, and the new id stays on the
            // caller's object even if the save fails.
            audioProfile.ProfileId = Guid.NewGuid().ToString();

            List<EnAudioProfile> profileList = DAL.GetAudioProfileList();
            if (profileList == null)
                profileList = new List<EnAudioProfile>();

            profileList.Add(audioProfile);

            return DAL.SaveAudioProfile(profileList);
        }

        public bool EditProfile(EnAudioProfile audioProfile)
        {
            if (String.IsNullOrEmpty(audioProfile.Name) || string.IsNullOrWhiteSpace(audioProfile.Name) || String.IsNullOrEmpty(audioProfile.Phone) || string.IsNullOrWhiteSpace(audioProfile.Phone) || String.IsNullOrEmpty(audioProfile.Pin) || string.IsNullOrWhiteSpace(audioProfile.Pin))
                return false;

            List<EnAudioProfile> profileList;
            profileList = DAL.GetAudioProfileList();
            // With no stored list there is nothing to edit, so this fails instead of creating a
            // list.
            if (profileList == null)
                return false;

            // Only the first entry with this id changes. The stored object is updated in place and
            // the whole list is saved.
            EnAudioProfile currentProfile = profileList.Find(item => item.ProfileId == audioProfile.ProfileId);

            if (currentProfile != null)
            {
                currentProfile.Name = audioProfile.Name;
                currentProfile.Phone = audioProfile.Phone;
                currentProfile.Pin = audioProfile.Pin;

                return DAL.SaveAudioProfile(profileList);
            }
            else
                return false;
        }

        public bool DeleteProfile(string audioProfileId)
        {
            List<EnAudioProfile> profileList;
            profileList = DAL.GetAudioProfileList();

            if (profileList != null)
            {
                EnAudioProfile currentProfile = profileList.Find(item => item.ProfileId == audioProfileId);

                if (currentProfile != null)
                {
                    profileList.Remove(currentProfile);
                    return DAL.SaveAudioProfile(profileList);
                }
                else
                    return false;
            }
            else return false;
 
        }

        /// <summary>
        /// Never returns null. Callers can add to or remove from the new list without changing the
        /// one DAL returned, but the profile objects inside are shared.
        /// </summary>
        public List<EnAudioProfile> GetAllProfiles()
        {
             List<EnAudioProfile> profileList = DAL.GetAudioProfileList();
             if (profileList != null)
             {
                 return new List<EnAudioProfile>(profileList);
             }
             else
                 return new List<EnAudioProfile>();
        }
    }
}
