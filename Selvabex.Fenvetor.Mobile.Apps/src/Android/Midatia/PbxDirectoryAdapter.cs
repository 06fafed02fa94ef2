/*
 * Renders PBX extensions as directory rows with a name, an extension number and a status icon.
 * GetView reuses any view the list hands back and inflates the row layout only when none is given.
 * It then fills the two text fields, applies the normal font and picks the icon from the
 * extension's status.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.App;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class PbxDirectoryAdapter : BaseAdapter<PbxExtension>
    {
        /// <summary>
        /// Kept by reference. Count, the indexer and GetView all read this same list.
        /// </summary>
        private List<PbxExtension> Directory;
        private Activity context;
        public PbxDirectoryAdapter(Activity context, List<PbxExtension> Directory)
        {
            this.Directory = Directory;
            this.context = context;
        }

        #region implementation of IBaseAdapter
        public override int Count
        {
            get { return Directory.Count; }
        }

        public override PbxExtension this[int position]
        {
            get { return Directory[position]; }
        }

        /// <summary>
        /// The id is the row position, not anything taken from the extension.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = Directory[position];
            var view = convertView;
            if (view == null) // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.DirectoryCustomView, null);

            // Name and extension are assigned straight from the item, with no formatting.
            view.FindViewById<TextView>(Resource.Id.txtPbxDirectoryName).Text = item.Name;
            view.FindViewById<TextView>(Resource.Id.txtPbxDirectoryExtension).Text = item.Extension;

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtPbxDirectoryName));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtPbxDirectoryExtension));

            // Five statuses each map to their own drawable. There is no default branch, so any
            // status outside these five sets no image on the row.
            switch (item.Status)
            {
                case PbxExtensionStatus.NotInstalled:
                    view.FindViewById<ImageView>(Resource.Id.ivPbxDirectory).SetImageResource(Resource.Drawable.notInstalled);
                    break;

                case PbxExtensionStatus.Offline:
                    view.FindViewById<ImageView>(Resource.Id.ivPbxDirectory).SetImageResource(Resource.Drawable.offline);
                    break;
                case PbxExtensionStatus.Online:
                    view.FindViewById<ImageView>(Resource.Id.ivPbxDirectory).SetImageResource(Resource.Drawable.online);
                    break;
                case PbxExtensionStatus.Unregistered:
                    view.FindViewById<ImageView>(Resource.Id.ivPbxDirectory).SetImageResource(Resource.Drawable.unregistered);
                    break;
                case PbxExtensionStatus.Unsupported:
                    view.FindViewById<ImageView>(Resource.Id.ivPbxDirectory).SetImageResource(Resource.Drawable.unSupport);
                    break;
            }

            return view;
        }
    }
}
