/*
 * Holds one row of a dial-out list: the texts, a selection flag, an icon resource and an untyped
 * payload.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class ContactAndGroupDialoutDetail
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public bool IsSelected { get; set; }
        public int ImageResourceId { get; set; }
        public object OtherInfo { get; set; }
    }
}
