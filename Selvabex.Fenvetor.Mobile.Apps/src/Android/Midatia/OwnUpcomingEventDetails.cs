/*
 * Activity listing the phone numbers for one of the user's own upcoming events, with a search box,
 * driven by a BlUpcomingEvent taken from SharedObjects and cleared from there at once. The
 * business object supplies NumberListDetail, which OnCreate hands to the list adapter. Search text
 * goes to SearchNumberList, ReloadView refreshes the list, and tapping a row joins the conference
 * with that row's number. DialNumber places the call on the business object's behalf.
 */
using Android.App;
using Android.Widget;
using System.Collections.Generic;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.OS;
using System;
using Android.Views.InputMethods;
using Android.Content;
using Android.Net;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
  [Activity(Label = "OwnUpcomingEventDetails")]
  public class OwnUpcomingEventDetails : Activity, IViewOwnUpcomingEventDetail
  {
    EditText txtSearch;
    TextView lblInformation;
    ListView listViw;
    BlUpcomingEvent blUpcomingEvent;
    OwnUpcomingEventDetailsList ownUpcomingEventDetailsList;

    /// <summary>
    /// Each pair holds a number as Key and a name as Value. The adapter keeps the list object this
    /// property holds when OnCreate builds it, so a list assigned here later is not seen; updates
    /// belong in that same list, followed by ReloadView.
    /// </summary>
    public List<System.Collections.Generic.KeyValuePair<string, string>> NumberListDetail
    {
      get;
      set;
    }

    /// <summary>
    /// Returns an empty string when a call was started or permission was requested, and the
    /// exception text otherwise; on Marshmallow and above a missing call permission raises a
    /// request instead of placing a call.
    /// </summary>
    public string DialNumber(string number)
    {
      try
      {
        if (AndroidPermission.IsMarshmallowOrAbove())
        {
          if (AndroidPermission.CheckCallingPermission(this))
          {
            number = System.Uri.EscapeDataString(number);
            var uri = global::Android.Net.Uri.Parse("tel:" + number);
            var intent = new Intent(Intent.ActionCall);
            intent.SetData(uri);
            StartActivity(intent);
          }
          else
          {
            AndroidPermission.RequestCallPhonePermission(this);
          }
        }
        else
        {
          number = System.Uri.EscapeDataString(number);
          var uri = global::Android.Net.Uri.Parse("tel:" + number);
          var intent = new Intent(Intent.ActionCall);
          intent.SetData(uri);
          StartActivity(intent);
        }
        return "";
      }
      catch (Exception ex)
      {
        return ex.ToString();
      }
    }

    /// <summary>
    /// Only notifies the adapter, which redraws from the list it already holds.
    /// </summary>
    public void ReloadView()
    {
      this.ownUpcomingEventDetailsList.NotifyDataSetChanged();
    }
    public void ShowError(string error)
    {
      SelvabexDialogBox.Show(this, error, null, () =>
                                  {
                                  }, null);
    }


    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      this.SetContentView(Resource.Layout.OwnConferenceDetail);
      CustomActionBar customActionBar = new CustomActionBar(this, Resource.String.lbl_upcoming_event, Resource.Drawable.ApplicationLogoWithName);
      this.txtSearch = this.FindViewById<EditText>(Resource.Id.UpcomingEventDetailSearchText);
      this.lblInformation = this.FindViewById<TextView>(Resource.Id.UpcomingEventDetailInformation);
      this.listViw = this.FindViewById<ListView>(Resource.Id.UpcomingEventDetailList);
      this.blUpcomingEvent = SharedObjects.UpcomingEventDetails as BlUpcomingEvent;
      SharedObjects.UpcomingEventDetails = null;
      if (this.blUpcomingEvent == null)
      {
        this.Finish();
        return;
      }
      // The view is registered before the adapter is built, so NumberListDetail is read only after
      // the business object has been attached to this screen.
      this.blUpcomingEvent.AddViewOwnUpcomingEventDetail(this);
      this.ownUpcomingEventDetailsList = new OwnUpcomingEventDetailsList(this, NumberListDetail);
      this.listViw.Adapter = this.ownUpcomingEventDetailsList;
      this.txtSearch.TextChanged += this.TxtSearch_TextChanged;
      this.listViw.ItemClick += this.ListViw_ItemClick;
    }

    private void TxtSearch_TextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
    {
      this.blUpcomingEvent.SearchNumberList(this.txtSearch.Text);
    }

    private void ListViw_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
    {
      // The tapped position indexes NumberListDetail directly, so the adapter has to show that
      // same list in the same order; the Key, which is the number, goes to JoinConference.
      this.blUpcomingEvent.JoinConference(NumberListDetail[e.Position].Key);
    }

    private void SetCustomFont()
    { 
      CustomisePropertyOfControl.SetCustomiseNormalFont(this.txtSearch);
      CustomisePropertyOfControl.SetCustomiseNormalFont(this.lblInformation);
    }

  }
}
