/*
 * Holds a single static, untyped CurrentResource slot that any code may read or replace; nothing
 * here assigns it.
 */
using Android.App;
using Android.Text;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Android.Util;
using Android.Content.PM;
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	public class BrandingSpecific
	{
		public static object CurrentResource;
		
		
	}
}
