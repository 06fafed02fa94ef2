using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Numbers and NumberDescription are parallel lists matched by index.
    /// </summary>
    public interface IViewJoinConference
    {
        /// <summary>
        /// List of in ward acess numbers
        /// </summary>
        List<string> Numbers { get; set; }
        /// <summary>
        /// Describe access number
        /// </summary>
        List<string> NumberDescription { get; set; }
        /// <summary>
        /// Filter text for the number list; ReloadView applies it.
        /// </summary>
        string SearchText { get; set; }
        /// <summary>
        /// Local Number
        /// </summary>
        string LocalNumber { get; set; }
        /// <summary>
        /// Select number to call
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        string CallToConference(string number);
        /// <summary>
        /// Method to show error on UI.
        /// </summary>
        /// <param name="error"></param>
        void ShowError(string error);
        /// <summary>
        /// Method to show message on UI.
        /// </summary>
        /// <param name="message"></param>
        void ShowMessage(string message);
        /// <summary>
        /// Method to close UI
        /// </summary>
        void Close();
        /// <summary>
        /// Redraws after Numbers or SearchText change.
        /// </summary>
        void ReloadView();
    }
}
