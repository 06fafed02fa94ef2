/*
 * Replaces an activity's action bar with the CustomActionBar layout, hiding the home icon and
 * default title, and exposes the back image, title and menu text views as public fields set in the
 * bold taltanexFont typeface. All work happens in the constructors, so callers can create an
 * instance and discard it. The first constructor only installs the bar. The second fills the
 * image, title and menu text from plain strings and does not fix the orientation. The third takes
 * string resource ids, decides whether the menu is shown and wires the back and menu clicks.
 */
using System;
using Android.App;
using Android.Text;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Android.Util;
using Android.Content.PM;
using Android.Graphics;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	public class CustomActionBar
	{
		public ImageView backButtonImage;
		public TextView txtTitle;
		public TextView txtMenu;
		public Activity context;
		public	CustomActionBar(Activity context)
		{
			this.context=context;
			// The activity must have an action bar, since every constructor dereferences it
			// straight away.
			ActionBar actionBar=context.ActionBar;
			actionBar.SetDisplayShowHomeEnabled(false);
			actionBar.SetDisplayShowTitleEnabled(false);
			
			actionBar.SetCustomView(Resource.Layout.CustomActionBar);
			actionBar.SetDisplayShowCustomEnabled(true);
			// Nosensor stops the screen from following the physical rotation of the device.
			this.context.RequestedOrientation = ScreenOrientation.Nosensor;
			backButtonImage=actionBar.CustomView.FindViewById<ImageView>(Resource.Id.backButtonImage);
			txtTitle=actionBar.CustomView.FindViewById<TextView>(Resource.Id.txtTitle);
			txtMenu=actionBar.CustomView.FindViewById<TextView>(Resource.Id.txtMenu);
			txtTitle.SetTypeface(taltanexFont.font,TypefaceStyle.Bold);
			txtMenu.SetTypeface(taltanexFont.font,TypefaceStyle.Bold);
				
				
		}
				public	CustomActionBar(Activity context,int BackButtonImageId,string Title,string menuText)
				{
				this.context=context;
			ActionBar actionBar=context.ActionBar;
			actionBar.SetDisplayShowHomeEnabled(false);
			actionBar.SetDisplayShowTitleEnabled(false);
			
			actionBar.SetCustomView(Resource.Layout.CustomActionBar);
			actionBar.SetDisplayShowCustomEnabled(true);
			backButtonImage=actionBar.CustomView.FindViewById<ImageView>(Resource.Id.backButtonImage);
			txtTitle=actionBar.CustomView.FindViewById<TextView>(Resource.Id.txtTitle);
			txtMenu=actionBar.CustomView.FindViewById<TextView>(Resource.Id.txtMenu);
			txtTitle.SetTypeface(taltanexFont.font,TypefaceStyle.Bold);
			txtMenu.SetTypeface(taltanexFont.font,TypefaceStyle.Bold);
			backButtonImage.SetImageResource(BackButtonImageId);
			txtTitle.Text=Title;
		    txtMenu.Text=menuText;
			     
		  }
/// <summary>
/// With only the activity and title id given, the back image defaults to back_Button, the menu is
/// hidden and the back tap finishes the activity.
/// </summary>
public	CustomActionBar(Activity Context, int TitleId ,int BackButtonImageId=Resource.Drawable.back_Button, System.Action BackButtonClickEvent=null, int MenuTextId=0, System.Action MenuClickEvent=null)
		{
			context=Context;
			ActionBar actionBar=Context.ActionBar;
			actionBar.SetDisplayShowHomeEnabled(false);
			actionBar.SetDisplayShowTitleEnabled(false);
			
			actionBar.SetCustomView(Resource.Layout.CustomActionBar);
			actionBar.SetDisplayShowCustomEnabled(true);
			context.RequestedOrientation = ScreenOrientation.Nosensor;
			backButtonImage=actionBar.CustomView.FindViewById<ImageView>(Resource.Id.backButtonImage);
			txtTitle=actionBar.CustomView.FindViewById<TextView>(Resource.Id.txtTitle);
			txtMenu=actionBar.CustomView.FindViewById<TextView>(Resource.Id.txtMenu);
			txtTitle.SetTypeface(taltanexFont.font,TypefaceStyle.Bold);
			txtMenu.SetTypeface(taltanexFont.font,TypefaceStyle.Bold);
			backButtonImage.SetImageResource(BackButtonImageId);
			
			txtTitle.Text=Context.GetString(TitleId);
			
				// An id of 0 means no menu; Invisible, unlike Gone, still keeps the view's space
				// in the layout.
				if(MenuTextId==0)
					txtMenu.Visibility=ViewStates.Invisible;
				else
				{
					txtMenu.Visibility=ViewStates.Visible;
					txtMenu.Text=Context.GetString(MenuTextId);
					if(MenuClickEvent!=null)
					{			
						txtMenu.Click +=(c,e)=>
						{
							MenuClickEvent();
						};
					}
				
				}
				// A supplied back action replaces finishing entirely, so it must close the
				// activity itself if that is wanted.
				backButtonImage.Click +=(c,e)=>
				{
					if(BackButtonClickEvent!=null)
						BackButtonClickEvent();
					else
						context.Finish();
				};
			
			
			
		}
		
	}
}
