namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ResPbxCallNotificationSubscribe
    /// </summary>
    [Serializable]
    public class ResPbxCallNotificationSubscribe : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxCallNotificationSubscribe()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxCallNotificationSubscribe(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }


        /// <summary>
        /// Gets or Sets ActiveCalls.
        /// </summary>
        public List<PbxActiveCall> ActiveCalls { get; set; }

        /// <summary>
        /// Gets or Sets PbxAutoWaitOnNote.
        /// </summary>
        public bool PbxAutoWaitOnNote { get; set; }
    }
}
