using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using System.Net;
using Android.Util;
using Android.Text.Style;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	#region upcoming event details class shows the numbers of a conference
	/// <summary>
	/// upcoming event details class shows the numbers of a conference
	/// </summary>
	[Activity(Label = "OwnUpcomingEventDetails", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class OwnUpcomingEventDetails : Activity, IViewOwnUpcomingEventDetail
	{
		#region all local variable
		/// <summary>
		/// all local variable
		/// </summary>
		
		
		private EditText txtSearch;
		/// <summary>
		/// Activity that lists a conference's dial-in numbers; tapping one joins the conference
		/// with that entry.
		/// </summary>
		private TextView lblInformation;
		private ListView listViw;
		private BlUpcomingEvent blUpcomingEvent;

		private OwnUpcomingEventDetailsList ownUpcomingEventDetailsList;
		#endregion

		#region implemetation of interface method

		#region itenral list number lsit
		/// <summary>
		/// itenral list number lsit
		/// </summary>
		public List<KeyValuePair<string, string>> NumberListDetail
		{
			// Filled by the business layer when this view registers with it; the adapter holds the
			// same list, so later changes show up after ReloadView.
			get;
			set;
		}
		#endregion


		#region method default diler with defalut app
		/// <summary>
		/// dials the number with the default dialer app
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		public string DialNumber(string number)
		{
			try
			{
				// The number is URL-encoded before it goes into the tel: URI, so characters such
				// as '#' or '+' arrive intact at the dialer.
				number = global::System.Uri.EscapeDataString(number);
				var callIntent = new Intent(Intent.ActionCall);
				callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
				StartActivity(callIntent);
				return String.Empty;
			}
			catch (Exception e)
			{
				// An empty string means the call started; otherwise the exception text is returned
				// rather than thrown.
				return e.ToString();
			}
		}
		#endregion

		#region refresh view
		/// <summary>
		/// refresh list view
		/// </summary>
		public void ReloadView()
		{
			// Refreshes in place, which only works while the business layer keeps changing the
			// same list instance the adapter was given.
			ownUpcomingEventDetailsList.NotifyDataSetChanged();
		}
		#endregion

		#region show error 
		/// <summary>
		///  show error
		/// </summary>
		/// <param name="error"></param>
		public void ShowError(string error)
		{
			SelvabexDialogBox.Show(this, error, null, () => { }, null);
		}
		#endregion


		#endregion

		#region overrid method of oncreate, create defalut view and initilize all variable and event
		/// <summary>
		/// oncreate overndide method, set content view and initializes all variable and evnets
		/// </summary>
		/// <param name="savedInstanceState"></param>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.OwnUpcomingEventDetails);

			CustomActionBar cActionBar = new CustomActionBar(this, Resource.String.UpcomingDetailTitleBarTitle, Resource.Drawable.BackPress);

			// This id is a raw resource number, so it must match the generated resource id for the
			// search box.
			txtSearch = FindViewById<EditText>(2131493241);
			lblInformation = FindViewById<TextView>(Resource.Id.lblInformation);
			listViw = FindViewById<ListView>(Resource.Id.lstViwSerchResult);


			// The business object is handed over through a shared static slot and cleared right
			// away, so it is consumed only once; OnCreate fails if the slot was already empty.
			blUpcomingEvent = SharedObjects.UpcomingEventDetails as BlUpcomingEvent;
			SharedObjects.UpcomingEventDetails = null;
			// Must run before the adapter is created: registering this view is what fills
			// NumberListDetail.
			blUpcomingEvent.AddViewOwnUpcomingEventDetail(this);

			ownUpcomingEventDetailsList = new OwnUpcomingEventDetailsList(this, NumberListDetail);
			listViw.Adapter = ownUpcomingEventDetailsList;

		

			txtSearch.TextChanged += TxtSearch_TextChanged;
			listViw.ItemClick += ListViw_ItemClick;
		}
		#endregion


		#region method text change event
		/// <summary>
		/// method text change event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void TxtSearch_TextChanged(object sender, TextChangedEventArgs e)
		{
			blUpcomingEvent.SearchNumberList(txtSearch.Text);
		}
		#endregion

		#region method item click event
		/// <summary>
		/// item click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ListViw_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The position indexes NumberListDetail directly, so it must be the same list the
			// adapter shows; the entry's Key is what is passed to join.
			blUpcomingEvent.JoinConference(NumberListDetail[e.Position].Key);
		}
		#endregion

		#region set font 
		/// <summary>
		/// set custome font
		/// </summary>
		private void SetCustomFont()
		{
			CustomisePropertyOfControl.SetCustomiseNormalFont(txtSearch);
			CustomisePropertyOfControl.SetCustomiseNormalFont(lblInformation);
		}
		#endregion
	}
	#endregion upcoming event details class shows the numbers of a conference

	#region number list adapter class sets the conference numbers to the list view
	/// <summary>
	/// number list adapter class sets the conference numbers to the list view
	/// </summary>
	class OwnUpcomingEventDetailsList : BaseAdapter<KeyValuePair<String, string>>
	{
		/// <summary>
		/// Adapter showing each entry's Value as the phone number and its Key as the tone type.
		/// </summary>
		private List<KeyValuePair<String, string>> numbersList;
		Activity context;

		#region constructor initilizes the number list 
		/// <summary>
		///  constructor initilizes the number list 
		/// </summary>
		/// <param name="context"></param>
		/// <param name="NumbersList"></param>
		public OwnUpcomingEventDetailsList(Activity context, List<KeyValuePair<String, string>> NumbersList)
		{
			// Keeps the caller's list rather than a copy, so NotifyDataSetChanged reflects changes
			// made through the activity's property.
			numbersList = NumbersList;
			this.context = context;
		}
		#endregion

		#region property indexer to get one item from the list
		public override KeyValuePair<String, string> this[int position]
		{
			get
			{
				return numbersList[position];
			}
		}
		#endregion

		#region property item count
		public override int Count
		{
			get
			{
				return numbersList.Count;
			}
		}
		#endregion

		#region getitemid method
		/// <summary>
		/// get item id
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public override long GetItemId(int position)
		{
			return position;
		}
		#endregion

		#region Getview method to set values to the list
		/// <summary>
		/// Getview method to set values to the list
		/// </summary>
		/// <param name="position"></param>
		/// <param name="convertView"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = numbersList[position];
			View view = convertView;

			if (view == null)
			{
				// re-use an existing view, if one is available
				// otherwise create a new one
				view = context.LayoutInflater.Inflate(Resource.Layout.OwnUpcomingEventDetailsAdapterView, null);
			}
			view.FindViewById<TextView>(Resource.Id.txtPhoneNumber).Text = item.Value;
			view.FindViewById<TextView>(Resource.Id.txtDtmfType).Text = item.Key;

			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtPhoneNumber));
			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtDtmfType));

			return view;
		}

		#endregion

	}
	#endregion number list adapter class sets the conference numbers to the list view

}
