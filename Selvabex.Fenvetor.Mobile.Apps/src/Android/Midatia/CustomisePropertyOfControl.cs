/*
 * Extension methods that give any TextView the shared taltanexFont.font in normal or bold style,
 * so callers write control.SetCustomiseBoldFont() rather than repeating SetTypeface.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Graphics.Drawables;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public static class CustomisePropertyOfControl
    {
        public static void SetCustomiseNormalFont(this TextView control)
        {
            // Normal and bold both use taltanexFont.font; only the style differs.
            control.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
        }
        public static void SetCustomiseBoldFont(this TextView control)
        {
            control.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
        }
    }
}
