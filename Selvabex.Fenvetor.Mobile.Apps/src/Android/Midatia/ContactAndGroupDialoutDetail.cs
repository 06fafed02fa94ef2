/*
 * Plain settable data holder for a list row: heading, subheading, selection flag, image resource
 * id and an untyped extra payload.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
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
