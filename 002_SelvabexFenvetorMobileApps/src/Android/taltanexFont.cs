/*
 * Loads the app's normal and bold typefaces once, from asset paths stored in string resources.
 * They are loaded when the class is first used and then shared as static fields.
 */
using System;
using System.Text;
using Android.Widget;
using Android.Graphics;
using Android.App;
using Android.Content;
using Selvabex.Fenvetor.Mobile.Apps.Android;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    public class taltanexFont
    {
        public static Typeface font = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, global::Android.App.Application.Context.Resources.GetString(Resource.String.HelveticaNeueLTStd_UltLt));
        public static Typeface fontBold = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, global::Android.App.Application.Context.Resources.GetString(Resource.String.HelveticaNeueLTStd_Md));
    }
}
