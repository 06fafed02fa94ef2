namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;

    /// <summary>
    /// ResPbxGetCallNote
    /// </summary>
    [Serializable]
    public class ResPbxGetCallNote : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxGetCallNote()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxGetCallNote(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets Note.
        /// </summary>
        public string Note { get; set; }
    }
}
