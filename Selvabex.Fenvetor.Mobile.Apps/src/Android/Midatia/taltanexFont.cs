/*
 * Loads the regular and bold typefaces once, when the class is first used, from asset files whose
 * names come from string resources; both then stay in static fields for reuse.
 */
using Android.Content.Res;
using Android.Graphics;
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class taltanexFont
    {
        public static Typeface font = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, global::Android.App.Application.Context.Resources.GetString(Resource.String.MyFontName));
        public static Typeface fontBold = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, global::Android.App.Application.Context.Resources.GetString(Resource.String.MyFontBoldName));
    }
}
