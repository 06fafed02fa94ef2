using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    ///  Use sample code such as this
    /// var request = new Request.ReqConfDialout();
    /// request.Contacts = _listConferenceParticipant
    /// </summary>
    [Serializable]
    public class ReqConfDialout: ReqLiveView
    {
        /// <summary>
        /// Instance of the class which identifies a conference participant
        /// </summary>
        public List<ConferenceParticipant> Contacts { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // Contacts text starts empty, so a null list prints "Contacts: " with nothing after
            // it.
            string str = "";
            // Guards the loop, because enumerating a null Contacts list would throw.
            if (this.Contacts != null)
            {
                foreach (var item in this.Contacts)
                {
                    // Each contact is followed by " ,", so two contacts give "A ,B ,". A null
                    // entry in the list throws here.
                    str = str + item.ToString() + " ,";
                }
            }
            return base.ToString() + ", Contacts: " + str;
        }
    }
}
