using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    /// <summary>
    /// Sample code
    ///  var request = new Request.ReqConfNoteUpdate();
    /// request.RegistrationId = _registerationId
    /// request.Note = _note
    /// </summary>
    [Serializable]
    public class ReqConfNoteUpdate : ReqLiveView
    {
        /// <summary>
        /// Note text stored against the registered conference.
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// Returns a string of all get/set parameters in the class.
        /// For eg. ClientApiKey = X; RegistrartionId = Y ; and so on
        /// </summary>
        public override string ToString()
        {
            // A null Note prints as empty text after "Note: ".
            return base.ToString() + ", Note: " + Note;
        }

    }
}
