namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

    /// <summary>
    /// Detail view contract
    /// </summary>
    public interface IViewAcdDetail
    {
        /// <summary>
        /// Gets or sets a value indicating whether [agent login required].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [agent login required]; otherwise, <c>false</c>.
        /// </value>
        bool AgentLoginRequired { get; set; }

        /// <summary>
        /// Gets or sets the acd id.
        /// </summary>
        /// <value>The acd id.</value>
        string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether online.
        /// </summary>
        /// <value><c>true</c> if online; otherwise, <c>false</c>.</value>
        bool Online { get; set; }

        /// <summary>
        /// Gets or sets the acd code.
        /// </summary>
        /// <value>The acd code.</value>
        string AcdCode { get; set; }

        /// <summary>
        /// Gets or sets the online time.
        /// </summary>
        /// <value>The online time.</value>
        DateTime OnlineTime { get; set; }
    }
}
