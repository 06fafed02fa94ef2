namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Called to add or remove a conference preference view at a position
    /// </summary>
    /// <param name="position">The position.</param>
    public delegate void ConferencePreferenceAddRemoveView(int position);

    /// <summary>
    /// Called to add or remove a PBX preference view at a position
    /// </summary>
    /// <param name="position">The position.</param>
    public delegate void PbxPreferenceAddRemoveView(int position);

    /// <summary>
    /// Called when a view is resumed
    /// </summary>
    public delegate void ResumeCallBack();

    /// <summary>
    /// Called when a background task has finished
    /// </summary>
    /// <param name="networkError">Set when a network error occurred.</param>
    /// <param name="errorMessage">Resource id of the error message, 0 if none.</param>
    public delegate void ReturnFunction(bool networkError, int errorMessage = 0);

    /// <summary>
    /// Work to run as a background task
    /// </summary>
    public delegate void TaskFunction();
}
