/*
 * Replaces an activity's standard action bar with the action_bar custom layout and exposes its
 * back image, title and menu text views as public fields. Each constructor hides the home icon and
 * default title, installs the custom view, looks up the three child views and sets title and menu
 * in bold taltanexFont.font; they then differ in how much they fill in. The first and third
 * constructors also lock the activity to ScreenOrientation.Nosensor, while the second leaves
 * orientation alone. Only the third wires click handlers, so users of the other two must attach
 * their own through the public fields.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class CustomActionBar
    {
        public ImageView backButtonImage;
        public TextView txtTitle;
        public TextView txtMenu;
        public Activity context;
        public CustomActionBar(Activity context)
        {
            this.context = context;
            // The activity's theme must supply an action bar; it is dereferenced here without a
            // null check.
            var actionbar = context.ActionBar;
            actionbar.SetDisplayShowHomeEnabled(false);
            actionbar.SetDisplayShowTitleEnabled(false);
            // The custom view must be installed before CustomView is read for the FindViewById
            // lookups below.
            actionbar.SetCustomView(Resource.Layout.action_bar);
            actionbar.SetDisplayShowCustomEnabled(true);
            context.RequestedOrientation = ScreenOrientation.Nosensor;
            backButtonImage = actionbar.CustomView.FindViewById<ImageView>(Resource.Id.backButtonImage);
            txtTitle = actionbar.CustomView.FindViewById<TextView>(Resource.Id.txtTitle);
            txtMenu = actionbar.CustomView.FindViewById<TextView>(Resource.Id.txtMenu);
            txtTitle.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
            txtMenu.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
        }

        /// <summary>
        /// Fills the views straight from the arguments: BackButtonImageId is a drawable resource
        /// id, Title and menuText are literal text. It leaves RequestedOrientation unchanged and
        /// attaches no click handlers.
        /// </summary>
        public CustomActionBar(Activity context, int BackButtonImageId, string Title, string menuText)
        {
            this.context = context;
            var actionbar = context.ActionBar;
            actionbar.SetDisplayShowHomeEnabled(false);
            actionbar.SetDisplayShowTitleEnabled(false);
            actionbar.SetCustomView(Resource.Layout.action_bar);
            actionbar.SetDisplayShowCustomEnabled(true);
            backButtonImage = actionbar.CustomView.FindViewById<ImageView>(Resource.Id.backButtonImage);
            txtTitle = actionbar.CustomView.FindViewById<TextView>(Resource.Id.txtTitle);
            txtMenu = actionbar.CustomView.FindViewById<TextView>(Resource.Id.txtMenu);
            txtTitle.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
            txtMenu.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
            backButtonImage.SetImageResource(BackButtonImageId);
            txtTitle.Text = Title;
            txtMenu.Text = menuText;
        }
        /// <summary>
        /// Takes string resource ids instead of text, and the back image defaults to
        /// Resource.Drawable.back_button. A MenuTextId of 0 means no menu, so the menu view is
        /// hidden and any MenuClickEvent is ignored.
        /// </summary>
        public CustomActionBar(Activity Context,
            int TitleId,
            int BackButtonImageId = Resource.Drawable.back_button,
            Action BackButtonClickEvent = null,
            int MenuTextId = 0,
            Action MenuClickEvent = null)
        {
            this.context = Context;
            var actionbar = Context.ActionBar;
            actionbar.SetDisplayShowHomeEnabled(false);
            actionbar.SetDisplayShowTitleEnabled(false);
            actionbar.SetCustomView(Resource.Layout.action_bar);
            actionbar.SetDisplayShowCustomEnabled(true);
            // Uses the field assigned just above, which holds the same activity as the Context
            // parameter.
            context.RequestedOrientation = ScreenOrientation.Nosensor;
            backButtonImage = actionbar.CustomView.FindViewById<ImageView>(Resource.Id.backButtonImage);
            txtTitle = actionbar.CustomView.FindViewById<TextView>(Resource.Id.txtTitle);
            txtMenu = actionbar.CustomView.FindViewById<TextView>(Resource.Id.txtMenu);
            txtTitle.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
            txtMenu.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
            backButtonImage.SetImageResource(BackButtonImageId);
            txtTitle.Text = context.GetString(TitleId);
            if (MenuTextId == 0)
            {
                txtMenu.Visibility = ViewStates.Gone;
            }
            else
            {
                txtMenu.Visibility = ViewStates.Visible;
                txtMenu.Text = context.GetString(MenuTextId);
                // Without MenuClickEvent the menu text is shown but clicking it does nothing.
                if (MenuClickEvent != null)
                {
                    txtMenu.Click += delegate
                    {
                        MenuClickEvent();
                    };
                }
            }
            // With no BackButtonClickEvent the back image calls Finish on the activity; a supplied
            // handler replaces that default entirely and must close the activity itself if needed.
            backButtonImage.Click += delegate
            {
                if (BackButtonClickEvent == null)
                {
                    context.Finish();
                }
                else
                {
                    BackButtonClickEvent();
                }
            };
        }
    }
}
