/*
 * Extension methods that style TextView and Button controls. The text methods apply the shared
 * typeface in one of two styles. The button methods set a background drawable or colour, a text
 * colour and, for one button, its label.
 */
using System;
using System.Text;
using Android.Widget;
using Android.Graphics;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.App;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public static class CustomisePropertyOfControl
    {
        public static void SetCustomiseNormalFont (this TextView control)
        {
            // Uses the shared typeface in taltanexFont.font; only the style differs between these
            // two methods.
            control.SetTypeface (taltanexFont.font, TypefaceStyle.Normal);
        }

        public static void SetCustomiseBoldFont (this TextView control)
        {
            control.SetTypeface (taltanexFont.font, TypefaceStyle.Bold);

        }

        /// <summary>
        /// SetBrandingSpecificButton applies exactly the same drawable and text colour as this
        /// method.
        /// </summary>
        public static void SetGeneralPurposeButton (this Button control)
        {
            control.SetBackgroundResource (Resource.Drawable.buttonbackground);
            // ColorStateList.ValueOf gives one colour for every state, so pressed or disabled
            // buttons keep black text.
            control.SetTextColor (ColorStateList.ValueOf (Color.Black));
        }

        public static void SetMoreGetButton (this Button control)
        {
            control.SetBackgroundResource (Resource.Drawable.buttonbackground);
            control.SetTextColor (ColorStateList.ValueOf (Color.Black));
            // The label comes from the application context, so it follows the app-level resources
            // rather than the activity's.
            control.Text = Application.Context.Resources.GetString(Resource.String.more);
        }

        public static void SetBrandingSpecificButton (this Button control)
        {
            control.SetBackgroundResource (Resource.Drawable.buttonbackground);
            control.SetTextColor (ColorStateList.ValueOf (Color.Black));
        }

        public static void SetDeleteButton (this Button control)
        {
            // A flat colour replaces any background drawable, including the pressed-state visuals
            // that buttonbackground may define.
            control.SetBackgroundColor (Color.Rgb (237, 27, 36));
            control.SetTextColor (ColorStateList.ValueOf (Color.White));
        }
    }
}
