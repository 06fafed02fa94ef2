/*
 * Holds one main-menu entry: the heading texts, an image resource id, a view identifier string and
 * a selection flag.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class MainMenu
    {
        public string Heading { get; set; }
        public string subHeading { get; set; }
        public int imageId { get; set; }
        public string ViewId { get; set; }
        public bool isSelected { get; set; }
    }
}
