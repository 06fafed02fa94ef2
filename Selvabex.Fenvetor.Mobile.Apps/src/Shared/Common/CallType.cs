namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    /// <summary>
    /// Enum defining various call types
    /// </summary>
    public enum CallType
    {
        /// <summary>Incoming Calls</summary>
        Incoming = 0,
        /// <summary>Outgoing Calls</summary>
        Outgoing = 1,
        /// <summary>Missed Calls</summary>
        Missed = 3,
        /// <summary>Forwarded Calls</summary>
        Forwarded = 4,
        /// <summary>Forwarded and missed calls</summary>
        ForwardedMissed = 5,
        /// <summary>Transfered Calls</summary>
        Transfered = 6,
        /// <summary>Voice Mails</summary>
        Voicemail = 7
    }
}
