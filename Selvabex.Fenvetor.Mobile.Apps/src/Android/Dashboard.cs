/*
 * Pairs a display name with an image resource id for one dashboard entry.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    class Dashboard
    {
        public string ImageResourceDisplayName { get; set; }
        public int ImageResourceId { get; set; }
    }
}
