namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    /// <summary>
    /// Represents type of a call
    /// </summary>
    public enum CallType
    {
        /// <summary>
        /// Incoming call type
        /// </summary>
        Incoming = 0,

        /// <summary>
        /// Outgoing call type
        /// </summary>
        Outgoing = 1,
        
        /// <summary>
        /// Call is missed
        /// </summary>
        Missed = 3,
        
        /// <summary>
        /// Call is forwared
        /// </summary>
        Forwarded = 4, 
        
        /// <summary>
        /// Call is forwared and missed
        /// </summary>
        ForwardedMissed = 5,
        
        /// <summary>
        /// Call is transfered
        /// </summary>
        Transfered = 6,
        
        /// <summary>
        /// Call type is voice mail
        /// </summary>
        Voicemail = 7
    }
}
