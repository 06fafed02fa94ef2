/*
 * Feeds a list view with calendar events, one row per event showing the conference name and a
 * formatted start time, and gives each row an options popup on its menu image. Choosing join opens
 * a status dialog that passes the event to the stored callback and asks the BlUpcomingEvent object
 * to show the event detail. Choosing edit passes the event over and asks for the DTMF profile
 * view. The row index moves from the image's Tag into currentRow, which the menu handler reads and
 * then resets to -1.
 */
using System;
using System.Collections.Generic;
using Android.Util;
using Android.App;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Text;
using Android.Text.Style;
using Android.Graphics;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	public class OwnUpcomingEventAdapter : BaseAdapter<CalendarEvent>
	{
		/// <summary>
		/// Stored by reference, so Count and the indexer follow any changes the caller makes to
		/// this same list.
		/// </summary>
		private List<CalendarEvent> list;
		Activity context;
		BlUpcomingEvent blUpcomingEvent;
		/// <summary>
		/// Receives the chosen event before the business layer is asked to switch views, on both
		/// the join path and the edit path.
		/// </summary>
		Action<CalendarEvent> setcalendarEvent;
		/// <summary>
		/// Index of the row whose menu image was last tapped; -1 means no row is pending, and each
		/// handled menu choice sets it back to -1.
		/// </summary>
		private int currentRow = -1;

		#region constructor. initializes all variable
		/// <summary>
		/// constructor. initializes all variable
		/// </summary>
		/// <param name="context"></param>
		/// <param name="list"></param>
		/// <param name="blUpcomingEvent"></param>
		/// <param name="setcalendarEvent"></param>
		public OwnUpcomingEventAdapter(Activity context, List<CalendarEvent> list, BlUpcomingEvent blUpcomingEvent, Action<CalendarEvent> setcalendarEvent)
		{
			this.context = context;
			this.list = list;
			this.blUpcomingEvent = blUpcomingEvent;
			this.setcalendarEvent = setcalendarEvent;
		}
		#endregion

		#region method return  item id at given position
		/// <summary>
		/// return onr item id at perticular position
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public override long GetItemId(int position)
		{
			return position;
		}
		#endregion

		#region indexer, return one element of the list
		/// <summary>
		/// return one element of list 
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public override CalendarEvent this[int position]
		{
			get
			{
				return list[position];
			}
		}
		#endregion

		#region property return lsit count
		/// <summary>
		/// return lsit count
		/// </summary>
		public override int Count
		{
			get
			{
				return list.Count;
			}
		}
		#endregion

		/// <summary>
		/// Shared by all rows: while false, a tap on any row's menu image still builds a popup but
		/// does not show it, until that popup's dismiss handler sets the flag back.
		/// </summary>
		private bool isMenuOpen = true;

		#region  method return verticall perticular row 
		/// <summary>
		///  it creats vertical row at particular position inside list view
		/// </summary>
		/// <param name="position"></param>
		/// <param name="convertView"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = list[position];
			View view = convertView;
			if (view == null)
			{
				// re-use an existing view, if one is available
				// otherwise create a new one
				view = context.LayoutInflater.Inflate(Resource.Layout.OwnUpcomingEventAdapterView, null);
				ImageView imgMenu = view.FindViewById<ImageView>(Resource.Id.imgMenu);
				// The click handler reads the row from Tag instead of capturing position, because
				// this view can later be recycled for a different row.
				imgMenu.Tag = position;
				imgMenu.Click += delegate(object sender, EventArgs e)
				{
					// Read from the tapped image's Tag, so a recycled row yields its current
					// position rather than the one it was inflated for.
					currentRow = (int)((ImageView)sender).Tag;
					PopupMenu optionpopup = new PopupMenu(context, imgMenu);
					
					if (isMenuOpen)
					{
						optionpopup.Inflate(Resource.Menu.menu);
						for (int i = 0; i < optionpopup.Menu.Size(); i++)
						{
							var item1 = optionpopup.Menu.GetItem(i);
							// Each menu title is rewrapped with a black foreground span over its
							// full length, from 0 to the title's length.
							var spanString = new SpannableString(item1.TitleFormatted);
							spanString.SetSpan(new ForegroundColorSpan(Color.Black), 0, spanString.Length(), 0);
							item1.SetTitle(spanString);
						}
						optionpopup.Show();
						isMenuOpen = false;
					}
					optionpopup.DismissEvent += delegate
					{
						isMenuOpen = true;
					};

					optionpopup.MenuItemClick += delegate(object senderr, PopupMenu.MenuItemClickEventArgs ee)
					{
						// Guards against a menu choice arriving when no row is pending.
						if (currentRow != -1)
						{
							switch (ee.Item.ItemId)
							{
								case Resource.Id.menu_join:
									// Join hands the event over only inside the status dialog's
									// work delegate, not directly here.
									ShowJoinConferenceView(list[currentRow]);
									currentRow = -1;
									break;
								case Resource.Id.menu_edit:
									setcalendarEvent(list[currentRow]);
									blUpcomingEvent.AskToShowDtmfProfileView();
									currentRow = -1;
									break;
							}
						}
					};
				};
			}
			else
			{
				ImageView imgMenu = view.FindViewById<ImageView>(Resource.Id.imgMenu);
				// A recycled view keeps the click handler attached when it was inflated, so only
				// the Tag has to move to the new position.
				imgMenu.Tag = position;
			}
			TextView txtConferenceName = view.FindViewById<TextView>(Resource.Id.txtConferenceName);
			txtConferenceName.Text = item.ConferenceName;
			CustomisePropertyOfControl.SetCustomiseNormalFont(txtConferenceName);

			TextView txtDateTime = view.FindViewById<TextView>(Resource.Id.txtDateTime);
			txtDateTime.Text = Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetFormatedDateTime(item.StartTime);
			CustomisePropertyOfControl.SetCustomiseNormalFont(txtDateTime);
			return view;
		}
		#endregion

		#region show join conference window and call join conference method from bl
		/// <summary>
		/// show join conference window and call join conference method from bl
		/// </summary>
		private void ShowJoinConferenceView(CalendarEvent calendarEvent)
		{
			StatusDialog dialog = new StatusDialog(context, () =>
			{
				setcalendarEvent(calendarEvent);
				blUpcomingEvent.AskToShowOwnUpcomingViewDetail();
			}, (bool networkError, int errorMessage) =>
			{
				// errorMessage is used as a string resource id: any positive value is shown as an
				// error, while zero or less lets the business layer finish the detail step.
				if (errorMessage > 0)
				{
					Alert.ShowError(context, context.GetString(errorMessage));
				}
				else
				{
					blUpcomingEvent.AfterAskToShowOwnUpcomingViewDetail();
				}
			}, context.GetString(Resource.String.CalllogLoading));
			dialog.Start();
		}
		#endregion

	}
}
