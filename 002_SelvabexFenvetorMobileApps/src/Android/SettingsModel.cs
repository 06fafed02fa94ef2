/*
 * Holds one settings row: the heading texts, an on/off status and an image resource id.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class SettingsModel
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public bool Status { get; set; }
        public int ImageId { get; set; }
    }
}
