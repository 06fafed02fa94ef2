/*
 * Two plain property bags: SettingsModel holds a settings row with an on/off Status and image id,
 * and MainMenu holds a menu row with a string ViewId and an isSelected flag.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class SettingsModel
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public Boolean Status { get; set; }
        public int ImageId { get; set; }
    }
    public class MainMenu
    {
        public string Heading { get; set; }
        public string subHeading { get; set; }
        public int imageId { get; set; }
        public string ViewId { get; set; }
        public Boolean isSelected { get; set; }
    }
}
