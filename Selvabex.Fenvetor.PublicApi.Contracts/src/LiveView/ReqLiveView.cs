using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView
{
    /// <summary>
    ///     This request type does not need an explicit class in the SDK
    ///     SDK Team does not need to write any code for this
    /// </summary>
    [Serializable]
    public class ReqLiveView
    {
        /// <summary>
        /// Identifies the registration that every live-view request acts on. Subclasses build their
        /// text on this value through base.ToString.
        /// </summary>
        public string RegistrationId { get; set; }
        public override string ToString()
        {
            // A null RegistrationId prints as "RegistrationId: " with nothing after it.
            return "RegistrationId: " + RegistrationId;
        }
    }
}
