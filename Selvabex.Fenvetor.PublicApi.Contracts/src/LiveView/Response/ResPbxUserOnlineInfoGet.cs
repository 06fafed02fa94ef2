namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response
{
    using System;

    /// <summary>
    /// ResPbxUserOnlineInfoGet
    /// </summary>
    [Serializable]
    public class ResPbxUserOnlineInfoGet : RespBaseV11
    {
        /// <summary>
        /// Nullary Constructor for deserialisation
        /// </summary>
        public ResPbxUserOnlineInfoGet()
        {
        }

        /// <summary>
        /// Constructor that takes Response code and reason
        /// </summary>
        /// <param name="code">Response Code</param>
        /// <param name="errorMessage">Error message, optional</param>
        public ResPbxUserOnlineInfoGet(ResponseCode code, string errorMessage = null)
            : base(code, errorMessage)
        {
        }

        /// <summary>
        /// Gets or Sets UserInfo.
        /// </summary>
        public PbxUserOnlineInfo UserInfo { get; set; }
    }
}
