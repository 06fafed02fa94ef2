using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Inward access numbers to show.
    /// </summary>
    public interface IViewInwardAccessNumber
    {
        /// <summary>
        /// List of Inward Access Number
        /// </summary>
        List<string> Numbers { get; set; }
    }
}
