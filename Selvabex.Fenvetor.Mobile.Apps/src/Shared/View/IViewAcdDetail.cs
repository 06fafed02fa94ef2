/*
 * Values a screen exposes for one ACD entry: identity, code, whether agent login is required, and
 * online state with its time.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewAcdDetail
    {
        bool AgentLoginRequired { get; set; }
        string Id { get; set; }
        string Name { get; set; }
        bool Online { get; set; }
        string AcdCode { get; set; }
        DateTime OnlineTime { get; set; }
    }
}
