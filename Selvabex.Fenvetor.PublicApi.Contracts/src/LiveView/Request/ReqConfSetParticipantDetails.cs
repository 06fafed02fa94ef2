using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// Sample code
    /// var request = new Request.ReqConfSetParticipantDetails();
    ///  request.CallId = _callId;
    ///  request.RegistrationId = _registerationId;
    ///  Request.Name = _name;
    ///  Request.Email = _email;
    ///  Request.Organization = _organization;
    ///  Request.EmployeeId = _employeeId;
    ///  Request.Department = _department;
    ///  Request.Country = _country;
    ///  Request.StateCounty = _stateCounty;
    ///  Request.City = _city;
    ///  Request.Address = _address;
    ///  Request.Phone = _phone;
    ///  Request.PhoneExtn = _phoneExtn;
    ///  Request.Fax = _fax;
    ///  Request.Custom1 = _custom1;
    ///  Request.Custom2 = _custom2;
    [Serializable]
    public class ReqConfSetParticipantDetails : ReqLiveView
    {
        /// <summary>
        /// Call id as allocated to the partipants dial in to the conference
        /// </summary>
        public String CallId { get; set; }
        /// <summary>
        ///  Name associated wiith the email address of the participant.
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        ///   Email address of the participant
        /// </summary>
        public String Email { get; set; }
        /// <summary>
        /// Organization associated withe the emailaddress of the participant
        /// </summary>
        public String Organization { get; set; }
        /// <summary>
        /// Employee id associated withe the emailaddress of the participant
        /// </summary>
        public String EmployeeId { get; set; }
        /// <summary>
        ///  Department associated withe the emailaddress of the participant
        /// </summary>
        public String Department { get; set; }
        /// <summary>
        /// Country of the participant
        /// </summary>
        public String Country { get; set; }
        /// <summary>
        /// StateCountry of the participant
        /// </summary>
        public String StateCounty { get; set; }
        /// <summary>
        /// City of the participant
        /// </summary>
        public String City { get; set; }
        /// <summary>
        ///  Address associated withe the emailaddress of the participant
        /// </summary>
        public String Address { get; set; }
        /// <summary>
        /// Phone number of the participant
        /// </summary>
        public String Phone { get; set; }
        /// <summary>
        /// Extension associated with the phone number of the participant
        /// </summary>
        public String PhoneExtn { get; set; }
        /// <summary>
        /// Fax number of the participant
        /// </summary>
        public String Fax { get; set; }
        /// <summary>
        /// Custom message of the participant
        /// </summary>
        public String Custom1 { get; set; }
        /// <summary>
        /// Custom message of the participant
        /// </summary>
        public String Custom2 { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y and so on
        /// </summary>
        public override string ToString()
        {
            // Writes every detail field after the RegistrationId text, in declaration order. Any
            // null field prints as empty text after its label, so an unset Fax gives ", Fax: ".
            // Because of this, an unset value and an empty string look the same in the output.
            // CallId comes first, which keeps it next to RegistrationId when the text is read.
            return base.ToString()
            + ", CallId: " +  CallId
            + ", Name: " + Name
            + ", Email: " + Email
            + ", Organization: " + Organization
            + ", EmployeeId: " + EmployeeId
            + ", Department: " + Department
            + ", Country: " + Country
            + ", StateCounty: " + StateCounty
            + ", City: " + City
            + ", Address: " + Address
            + ", Phone: " + Phone
            + ", PhoneExtn: " + PhoneExtn
            + ", Fax: " + Fax
            + ", Custom1: " + Custom1
            + ", Custom2: " + Custom2;
        }
    }
}
