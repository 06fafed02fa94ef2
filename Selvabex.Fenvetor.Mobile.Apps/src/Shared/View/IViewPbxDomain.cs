using System.Collections.Generic;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Names of the PBX domains.
    /// </summary>
    public interface IViewPbxDomain
    {
        /// <summary>
        /// List of Pbx Domains
        /// </summary>
        List<string> Domains { get; set; }
    }
}
