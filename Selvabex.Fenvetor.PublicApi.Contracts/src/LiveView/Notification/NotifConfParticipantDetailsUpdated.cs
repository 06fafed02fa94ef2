/*
 * Notification with a participant's profile fields for one call in one conference; every field is
 * a string that may be null, including phone, address and custom values.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification
{
    [Serializable]
    public class NotifConfParticipantDetailsUpdated : NotifBaseV11
    {
        public String ConferenceId { get; set; }
        /// <summary>
        /// CallId selects which participant within ConferenceId these details belong to.
        /// </summary>
        public String CallId { get; set; }
        public String Name { get; set; }
        public String Email { get; set; }
        public String Organization { get; set; }
        public String EmployeeId { get; set; }
        public String Department { get; set; }
        public String Country { get; set; }
        public String StateCounty { get; set; }
        public String City { get; set; }
        public String Address { get; set; }
        public String Phone { get; set; }
        /// <summary>
        /// PhoneExtn holds the extension separately from Phone.
        /// </summary>
        public String PhoneExtn { get; set; }
        public String Fax { get; set; }
        /// <summary>
        /// Custom1 and Custom2 are free-form string slots.
        /// </summary>
        public String Custom1 { get; set; }
        public String Custom2 { get; set; }
    }
}
