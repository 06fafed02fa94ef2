/*
 * Contract for a forwarding-number screen with an extension flag and a target number.
 * ExternalCallingAllowed has only a setter, so callers can set it but never read it back.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewPbxForwardingNumChange
    {
        bool ExternalCallingAllowed { set; }
        bool ForwardingOnExtension { get; set; }
        string ForwardingNumber { get; set; }
    }
}
