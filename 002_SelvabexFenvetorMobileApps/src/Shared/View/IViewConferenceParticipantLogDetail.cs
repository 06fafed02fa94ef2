namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System;

    /// <summary>
    /// Represents participant summary view contract
    /// </summary>
    public interface IViewConferenceParticipantLogDetail
    {
        /// <summary>
        /// Gets or sets the participant name.
        /// </summary>
        /// <value>The participant name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>The phone.</value>
        string Phone { get; set; }

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        string Direction { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        string Type { get; set; }

        /// <summary>
        /// Gets or sets the join time.
        /// </summary>
        /// <value>The join time.</value>
        DateTime JoinTime { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        double Duration { get; set; }
    }
}
