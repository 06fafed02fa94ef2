/*
 * Poll-notification request that adds no fields, only the inherited RegistrationId.
 */
namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request
{
    public class ReqConfPollNotifications:ReqLiveView
    {
    }
}
