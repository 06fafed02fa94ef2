namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    /// <summary>
    /// Enum defining invite type can be sent
    /// </summary>
    public enum InviteType
    {
        /// <summary>Defining SMS type</summary>
        Sms,
        /// <summary>defining Mail type</summary>
        Mail
    }
}
