using System.Collections.Generic;
using Android.Util;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.Res;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	#region our pbxdashborad adapter class adapter gives all function to initilies our list view
	/// <summary>
	/// our pbxdashborad adapter class adapter gives all function to initilies our list view
	/// </summary>
	class PbxDashboardAdapter : BaseAdapter
	{
		#region local variable of our pbxdashborad adapter class
		/// <summary>
		/// local variable of our pbxdashborad adapter class
		/// </summary>
		Activity activity;
		/// <summary>
		/// Fixed six-entry list for the PBX dashboard; entry order sets the position each feature
		/// is reached by.
		/// </summary>
		private List<Dashboard> pbxDashboardResources;
		#endregion

		#region constructor of our pbxdashborad adapter class
		/// <summary>
		///  constructor of our pbxdashborad adapter class
		/// </summary>
		/// <param name="aActivity"></param>
		public PbxDashboardAdapter(Activity aActivity)
		{
			activity = aActivity;


			// Reordering these entries changes which feature each grid position opens.
			pbxDashboardResources = new List<Dashboard> 
			{ 
				new Dashboard {ImageResourceDisplayName = aActivity.GetString(Resource.String.PbxDashboardPbxCallLog) , ImageResourceId = Resource.Drawable.LogCall},
				new Dashboard {ImageResourceDisplayName = aActivity.GetString(Resource.String.PbxDashboardPbxSearch) , ImageResourceId = Resource.Drawable.Binocule},
				new Dashboard {ImageResourceDisplayName = aActivity.GetString(Resource.String.PbxDashboardDirectoryDialog) , ImageResourceId = Resource.Drawable.DetailCall},
				new Dashboard {ImageResourceDisplayName = aActivity.GetString(Resource.String.PbxDashboardPbxCallActivity) , ImageResourceId = Resource.Drawable.Telephone},
				new Dashboard {ImageResourceDisplayName = aActivity.GetString(Resource.String.PbxDashboardBsftServerSetting) , ImageResourceId = Resource.Drawable.Assp},
				new Dashboard {ImageResourceDisplayName = aActivity.GetString(Resource.String.PbxDashboardCallSeetting) , ImageResourceId = Resource.Drawable.Setting},
			};
		}
		#endregion

		/// <summary>
		/// returns total list size of 
		/// </summary>
		public override int Count
		{
			get
			{
				return pbxDashboardResources.Count;
			}
		}

		#region get item with position 
		/// <summary>
		/// get item with position 
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public override Java.Lang.Object GetItem(int position)
		{
			// Items are not exposed through GetItem; callers work from the position.
			return null;
		}
		#endregion

		#region get item id method
		/// <summary>
		/// get item id method
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public override long GetItemId(int position)
		{
			return position;
		}
		#endregion

		#region returning each item view of list
		/// <summary>
		/// returning each item view of list
		/// </summary>
		/// <param name="position"></param>
		/// <param name="convertView"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var dashboardResource = pbxDashboardResources[position];
			View view = convertView;
			if (view == null) // no view to re-use, create new
			{
				view = activity.LayoutInflater.Inflate(Resource.Layout.OurDashboardAdapterView, null);
			}
			view.FindViewById<ImageView>(Resource.Id.imgDashboadImage).SetImageResource(dashboardResource.ImageResourceId);
			view.FindViewById<TextView>(Resource.Id.txtDashboadName).Text = dashboardResource.ImageResourceDisplayName;

			CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtDashboadName));
			return view;
		}
		#endregion
	}
	#endregion
}
