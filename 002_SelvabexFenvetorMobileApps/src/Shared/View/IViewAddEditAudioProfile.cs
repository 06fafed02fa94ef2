namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Represents contract to handle add edit audio profile view
    /// </summary>
    public interface IViewAddEditAudioProfile
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>The phone.</value>
        string Phone { get; set; }

        /// <summary>
        /// Gets or sets the pin.
        /// </summary>
        /// <value>The pin.</value>
        string Pin { get; set; }

        /// <summary>
        /// Call this method to show error if any
        /// </summary>
        /// <param name="error">Message in the Form of Error</param>
        void ShowError(string error);

        /// <summary>
        /// Closes the view.
        /// </summary>
        void CloseView();
    }
}
