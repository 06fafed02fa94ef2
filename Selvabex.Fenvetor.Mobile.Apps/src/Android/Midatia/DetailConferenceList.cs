/*
 * Plain data holder for one conference list row: heading, subheading, image id and extra text.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class DetailConferenceList
    {
        public string Heading;
        public string subHeading;
        public int imageId;
        public string otherInfo;
    }
}
