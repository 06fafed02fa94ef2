/*
 * Shows PBX call-log records for a date range in a list, with a search box that asks the business
 * layer to filter and a button that loads more records. It takes its BlPbxCallLog from
 * SharedObjects, clears that slot, registers itself and starts the first load. Each load runs
 * inside a StatusDialog. The IViewPbxCallLog members expose the search text, date range, records
 * and paging flag, and ReloadView redraws the list from them. Pause and resume update the shared
 * isPause flag, which decides whether a pending progress bar is resumed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	[Activity(Label = "PbxCallLog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class PbxCallLog :Activity, IViewPbxCallLog
	{
		/// <summary>
		/// Position to scroll to on the next reload. It starts at 0 and is then set to the last
		/// index shown, so after loading more the list opens where the old list ended.
		/// </summary>
		private int listViewNextSelectedPosition;

		private Button btnGetMorePbxCallLog;
		private TextView lblNoCallLogFound;
		private TextView lblShowingDataMsg;
		private TextView serchtext;
		private ListView PbxCallLogListView;

		private BlPbxCallLog blPbxCallLog;

		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }

		/// <summary>
		/// Reads and writes the search box directly, so the value is always what is currently
		/// typed.
		/// </summary>
		public string SearchText
		{
			get
			{
				return serchtext.Text;
			}
			set
			{
				serchtext.Text = value;
			}
		}

		public List<EnPbxCallCdr> CallLog { get; set; }

		public EnPbxCallCdr SelectedLog { get; set; }

		public bool MoreDataAvailable { get; set; }

		public void ShowError(string error)
		{
			SelvabexDialogBox.Show(this, error);
		}

		public void ReloadView()
		{
			// A new adapter is built on every reload from the current CallLog. CallLog must not be
			// null here, because its Count is read right after.
			PbxCallLogListView.Adapter = new PbxCallLogAdapter(this, CallLog);
			if (CallLog.Count > 0)
			{
				lblShowingDataMsg.Visibility = ViewStates.Visible;
				// The #XDAY# placeholder gets the range length in days, clamped at zero. A 7-day
				// range inserts "7", a 1.5-day range inserts "1.5", and an EndDate before
				// StartDate inserts "0".
				lblShowingDataMsg.Text = GetString(Resource.String.PbxCallLogShowingString).Replace("#XDAY#", Math.Max(((EndDate - StartDate).TotalDays), 0.0).ToString());
				lblNoCallLogFound.Visibility = ViewStates.Gone;
				// Worked example: the first load of 20 records selects 0 and stores 19; after more
				// are loaded up to 40, the view selects 19 and stores 39.
				PbxCallLogListView.SetSelection(listViewNextSelectedPosition);
				listViewNextSelectedPosition = (CallLog.Count - 1);
			}
			else
			{
				lblNoCallLogFound.Text = GetString(Resource.String.PbxCallLogNotFoundString).Replace("#XDAY#", Math.Max(((EndDate - StartDate).TotalDays), 0.0).ToString());
				lblNoCallLogFound.Visibility = ViewStates.Visible;
				lblShowingDataMsg.Visibility = ViewStates.Gone;
			}

			// The load-more button is shown only while the business layer reports more data.
			if (MoreDataAvailable)
			{
				btnGetMorePbxCallLog.Visibility = ViewStates.Visible;
			}
			else
			{
				btnGetMorePbxCallLog.Visibility = ViewStates.Gone;
			}
		}

		#region activity created method initilizes all variable and links events
		/// <summary>
		/// activity created method initilizes all variable and links events
		/// </summary>
		/// <param name="savedInstanceState"></param>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.PbxCallLog);


			CustomActionBar cActionBar = new CustomActionBar(this, Resource.String.PbxDashboardPbxCallLog, Resource.Drawable.BackPress);

			serchtext = FindViewById<TextView>(Resource.Id.txtSearch);
			PbxCallLogListView = FindViewById<ListView>(Resource.Id.PbxCallLogListView);
			lblNoCallLogFound = FindViewById<TextView>(Resource.Id.lblNoCallLogFound);
			lblShowingDataMsg = FindViewById<TextView>(Resource.Id.lblShowingDataMsg);
			btnGetMorePbxCallLog = FindViewById<Button>(Resource.Id.btnGetMorePbxCallLog);
			CustomisePropertyOfControl.SetMoreGetButton(btnGetMorePbxCallLog);

			serchtext.Hint = GetString(Resource.String.PbxCallLoggrpSearchHintText);
			lblNoCallLogFound.Text = GetString(Resource.String.loggrpNoLogFoundText);
			lblNoCallLogFound.Visibility = ViewStates.Gone;
			lblShowingDataMsg.Visibility = ViewStates.Gone;

			// The shared slot is read once and cleared, then this activity registers itself before
			// the first load is requested.
			blPbxCallLog = SharedObjects.PbxCallLogBl;
			SharedObjects.PbxCallLogBl = null;
			blPbxCallLog.AddCallLogView(this);

			// Loads the first page as soon as the activity is created; the load-more button
			// repeats this same call.
			GetPbxCallLog();

			serchtext.TextChanged += Serchtext_TextChanged;
			btnGetMorePbxCallLog.Click += BtnGetMorePbxCallLog_Click;
			SetCustomFont();
		}
		#endregion

		/// <summary>
		/// text change evnet of search text
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Serchtext_TextChanged(object sender, TextChangedEventArgs e)
		{
			blPbxCallLog.AskToFilterLogs();
		}

		/// <summary>
		/// get call log
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnGetMorePbxCallLog_Click(object sender, EventArgs e)
		{
			GetPbxCallLog();
		}

		/// <summary>
		///  get call log
		/// </summary>
		private void GetPbxCallLog()
		{
			// The first delegate asks the business layer to load. The second receives an error
			// flag and a string resource id.
			StatusDialog dialog = new StatusDialog(this, () =>
											{
												blPbxCallLog.AskToLoadLogs();
											}, (bool networkError, int errorMessage) =>
											{
												// A positive value is treated as a string resource
												// id and shown as an error; otherwise the business
												// layer finishes the load.
												if (errorMessage > 0)
												{
													Alert.ShowError(this, GetString(errorMessage));
												}
												else
												{
													blPbxCallLog.AfterAskToLoadLogs();
												}
											}, GetString(Resource.String.CalllogLoading));
			dialog.Start();
		}

		#region set font 
		/// <summary>
		/// set custome font
		/// </summary>
		private void SetCustomFont()
		{
			CustomisePropertyOfControl.SetCustomiseNormalFont(lblShowingDataMsg);
			CustomisePropertyOfControl.SetCustomiseNormalFont(serchtext);			
			CustomisePropertyOfControl.SetCustomiseNormalFont(lblNoCallLogFound);
			CustomisePropertyOfControl.SetCustomiseNormalFont(btnGetMorePbxCallLog);
		}
		#endregion


		protected override void OnResume()
		{
			base.OnResume();
			// The progress bar is resumed only if isPause was false when this resume began and a
			// resume was requested; the request flag is cleared so it runs once.
			if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
			{
				SharedObjects.isResumeRequired = false;
				StatusDialog.ResumeProcessBar();
			}

			// Cleared after the check, so the check above sees the value left by OnPause or
			// OnDestroy.
			SharedObjects.isPause = false;
		}

		protected override void OnPause()
		{
			base.OnPause();

			// Lets OnResume tell that the app came back from a pause.
			SharedObjects.isPause = true;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Resets the shared flag so a later activity's OnResume does not see a pause left over
			// from this one.
			SharedObjects.isPause = false;
		}
	}
}
