namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents contract to handle conference setting view
    /// </summary>
    public interface IViewConferenceSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether [wait for moderator].
        /// </summary>
        /// <value>
        /// <c>true</c> if [wait for moderator]; otherwise, <c>false</c>.
        /// </value>
        bool WaitForModerator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [participant gate].
        /// </summary>
        /// <value>
        /// <c>true</c> if [participant gate]; otherwise, <c>false</c>.
        /// </value>
        bool ParticipantGate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [roll call].
        /// </summary>
        /// <value>
        /// <c>true</c> if [roll call]; otherwise, <c>false</c>.
        /// </value>
        bool RollCall { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [roll call name on entry].
        /// </summary>
        /// <value>
        /// <c>true</c> if [roll call name on entry]; otherwise, <c>false</c>.
        /// </value>
        bool RollCallNameOnEntry { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [roll call name on exit].
        /// </summary>
        /// <value>
        /// <c>true</c> if [roll call name on exit]; otherwise, <c>false</c>.
        /// </value>
        bool RollCallNameOnExit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enter tone].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enter tone]; otherwise, <c>false</c>.
        /// </value>
        bool EnterTone { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [exit tone].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exit tone]; otherwise, <c>false</c>.
        /// </value>
        bool ExitTone { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic record].
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic record]; otherwise, <c>false</c>.
        /// </value>
        bool AutoRecord { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show automatic record].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show automatic record]; otherwise, <c>false</c>.
        /// </value>
        bool ShowAutoRecord { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [lecture mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [lecture mode]; otherwise, <c>false</c>.
        /// </value>
        bool LectureMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [stop conference on moderator exit].
        /// </summary>
        /// <value>
        /// <c>true</c> if [stop conference on moderator exit]; otherwise, <c>false</c>.
        /// </value>
        bool StopConferenceOnModeratorExit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [play participant count].
        /// </summary>
        /// <value>
        /// <c>true</c> if [play participant count]; otherwise, <c>false</c>.
        /// </value>
        bool PlayParticipantCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow dialled in conference user only].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow dialled in conference user only]; otherwise, <c>false</c>.
        /// </value>
        bool AllowDialledInConfUserOnly { get; set; }
    }
}
