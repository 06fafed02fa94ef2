/*
 * Pages through the user's PBX directory, fetching a few extensions at a time from the server
 * through user.GetDirectory and copying each page into both the local extensions list and the
 * directory view's list. LoadMoreExtensions and FindExtensions store the server's result code in
 * actionResult. Their After counterparts read that code to set the view's counts and more-data
 * flag and reload it, or to show an error, so each work method has to run before its After method.
 * Picking an extension stores it in selecedExtension, which the detail and inward access views
 * read later, so AskToShowExtensionDetialView has to run before AddViewPbxExtensionDetail and
 * AddInwardAccessView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlPbxDirectory
    {
        private EnUser user;
        private IViewPbxDirectory viewDirectory;
        private IViewPbxExtensionDetial viewExtensionDetail;
        private List<PbxExtension> extensions;
        /// <summary>
        /// Total matching records the server reports. GetDirectory overwrites it on every fetch.
        /// </summary>
        private int sortedTotalRecordOnServer;
        /// <summary>
        /// Index of the last extension held locally, kept as extensions.Count - 1.
        /// </summary>
        private int sortedAvailableRecord;
        private int pageSize;
        private PbxExtension selecedExtension;
        private ResponseCode actionResult = ResponseCode.NoResponse;

        public BlPbxDirectory(EnUser user)
        {
            this.user = user;
            // Starting at 1 and -1 lets the first LoadMoreExtensions pass its 1 > -1 check and ask
            // for records from index 0.
            this.sortedTotalRecordOnServer = 1;            
            this.sortedAvailableRecord = -1;
            this.pageSize = 4;

            this.extensions = new List<PbxExtension>();
        }

        public void AddViewDirectory(IViewPbxDirectory viewPbxDirectory)
        {
            viewDirectory = viewPbxDirectory;
            // MoreDataAvailable starts true and the lists start empty, so the view can ask for the
            // first page before any data has arrived.
            viewDirectory.MoreDataAvailable = true;
            viewDirectory.Searching = false;
            viewDirectory.TotalExtensionOnServer = 0;
            viewDirectory.AvailableExtension = 0;
            viewDirectory.Directory = new List<PbxExtension>();
            
        }
        
        /// <summary>
        /// Appends the next page to what is already loaded. Example with pageSize 4: the first call
        /// asks for 0 to 4, and once four records are held sortedAvailableRecord becomes 3, so the
        /// next call asks for 4 to 8.
        /// </summary>
        public void LoadMoreExtensions()
        {
            // actionResult is set to Ok up front. When the guard below skips the fetch,
            // AfterLoadMoreExtensions still sees Ok and refreshes the view.
            actionResult = ResponseCode.Ok;

            if (sortedTotalRecordOnServer > sortedAvailableRecord)
            {
                List<PbxExtension> tempExts = user.GetDirectory(out actionResult, out sortedTotalRecordOnServer,
                                                          PbxExtensionFilter.None, true, sortedAvailableRecord + 1,
                                                          sortedAvailableRecord + 1 + pageSize,
                                                          viewDirectory.SearchText);

                // A failed or null result adds nothing and leaves sortedAvailableRecord as it was,
                // so the next call asks for the same page again.
                if (actionResult == ResponseCode.Ok && tempExts != null)
                {
                    foreach (PbxExtension ext in tempExts)
                    {
                        extensions.Add(ext); 
                        viewDirectory.Directory.Add(ext);
                    }

                    sortedAvailableRecord = extensions.Count - 1;
                }
            }
        }

        /// <summary>
        /// Reads the actionResult left by LoadMoreExtensions, so it must follow that call.
        /// </summary>
        public void AfterLoadMoreExtensions()
        {
            if (actionResult == ResponseCode.Ok)
            {
                
                this.viewDirectory.AvailableExtension = extensions.Count;
                this.viewDirectory.TotalExtensionOnServer = sortedTotalRecordOnServer;

                // More data is reported until the loaded count exactly equals the server total.
                // For example, with 8 of 10 loaded the flag stays true.
                if (this.viewDirectory.AvailableExtension == this.viewDirectory.TotalExtensionOnServer)
                {
                    this.viewDirectory.MoreDataAvailable = false;
                }
                else
                {
                    this.viewDirectory.MoreDataAvailable = true;
                }

                this.viewDirectory.ReloadData();
            }
            else
            {
                switch (actionResult)
                {
                    case ResponseCode.AuthenticationError:
                        viewDirectory.ShowError(OsSpecific.GetString("MSG_AUTH_ERROR"));
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        viewDirectory.ShowError(OsSpecific.GetString("MSG_PASSWORD_EXPIRE"));
                        break;
                    case ResponseCode.Ok:
                        break;
                    default:
                        // Unrecognised codes show the generic load message with the enum name
                        // appended.
                        viewDirectory.ShowError(OsSpecific.GetString("MSG_EXTENSION_LOAD_ERROR") + actionResult.ToString());
                        break;
                }
            }
        }
        
        /// <summary>
        /// Starts a new search from index 0 with the current search text. It ignores the paging
        /// guard and replaces what was loaded rather than appending to it.
        /// </summary>
        public void FindExtensions()
        {
            actionResult = ResponseCode.Ok;

            List<PbxExtension> allPbx = user.GetDirectory(out actionResult, out sortedTotalRecordOnServer,
                                                          PbxExtensionFilter.None, true, 0,
                                                          pageSize,
                                                          viewDirectory.SearchText);

            // The old lists are cleared only once the new page has arrived, so a failed search
            // keeps the previous results on screen.
            if (actionResult == ResponseCode.Ok && allPbx != null)
            {
                extensions.Clear();
                viewDirectory.Directory.Clear();

                foreach (PbxExtension ext in allPbx)
                {
                    extensions.Add(ext);
                    viewDirectory.Directory.Add(ext);
                }

                sortedAvailableRecord = extensions.Count - 1;
            }
        }

        /// <summary>
        /// Reads the actionResult left by FindExtensions and updates the view the same way
        /// AfterLoadMoreExtensions does.
        /// </summary>
        public void AfterFindExtensions()
        {
            if (actionResult == ResponseCode.Ok)
            {
                this.viewDirectory.AvailableExtension = extensions.Count;
                this.viewDirectory.TotalExtensionOnServer = sortedTotalRecordOnServer;

                if (this.viewDirectory.AvailableExtension == this.viewDirectory.TotalExtensionOnServer)
                {
                    this.viewDirectory.MoreDataAvailable = false;
                }
                else
                {
                    this.viewDirectory.MoreDataAvailable = true;
                }

                this.viewDirectory.ReloadData();
            }
            else
            {
                switch (actionResult)
                {
                    case ResponseCode.AuthenticationError:
                        viewDirectory.ShowError(OsSpecific.GetString("MSG_AUTH_ERROR"));
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        viewDirectory.ShowError(OsSpecific.GetString("MSG_PASSWORD_EXPIRE"));
                        break;
                    case ResponseCode.Ok:
                        break;
                    default:
                        viewDirectory.ShowError(OsSpecific.GetString("MSG_EXTENSION_LOAD_ERROR") + actionResult.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// With empty search text, the view gets a fresh copy of every loaded extension and
        /// Searching is switched off. With any text, Searching is switched on and Directory is left
        /// as it is. In both cases the count shown is the size of the view's list.
        /// </summary>
        public void AskToFilter()
        {
            if (string.IsNullOrEmpty(viewDirectory.SearchText))
            {
                viewDirectory.Searching = false;                
                viewDirectory.Directory = new List<PbxExtension>(extensions);
            }
            else
            {
                viewDirectory.Searching = true;                
            }

            viewDirectory.AvailableExtension = viewDirectory.Directory.Count;
            viewDirectory.ReloadData();
        }

        /// <summary>
        /// Returns null for a null list and a copy of the whole list for empty text. Otherwise it
        /// keeps entries whose Extension contains the lower-cased text, or whose lower-cased Name
        /// contains it. Extension is compared without case folding.
        /// </summary>
        private List<PbxExtension> GetFilteredRecord(string searchText, List<PbxExtension> completeList)
        {
            if (completeList == null)
                return null;

            if (string.IsNullOrEmpty(searchText))
            {
                return new List<PbxExtension>(completeList);
            }

            searchText = searchText.ToLower();

            List<PbxExtension> filteredList = new List<PbxExtension>();

            foreach (PbxExtension ext in completeList)
            {
                // Both branches test the same two conditions; only the order of the OR differs.
                if (char.IsNumber(searchText, 0))
                {
                    if (ext.Extension.Contains(searchText) || ext.Name.ToLower().Contains(searchText))
                    {
                        filteredList.Add(ext);
                    }
                }
                else
                {
                    if (ext.Name.ToLower().Contains(searchText) || ext.Extension.Contains(searchText))
                    {
                        filteredList.Add(ext);
                    }
                }
            }

            return filteredList;
        }

        /// <summary>
        /// A null selection is ignored. Otherwise the selection is stored before the view opens the
        /// detail screen, which calls back into AddViewPbxExtensionDetail through the instance
        /// passed here.
        /// </summary>
        public void AskToShowExtensionDetialView(PbxExtension ext)
        {
            if (ext != null)
            {
                selecedExtension = ext;
                viewDirectory.ShowExtensionDetailView(this);
            }
        }

        /// <summary>
        /// Fills the detail view from selecedExtension, so AskToShowExtensionDetialView must have
        /// stored one first. A null InwardNumbers list shows as a count of 0.
        /// </summary>
        public void AddViewPbxExtensionDetail(IViewPbxExtensionDetial view)
        {
            viewExtensionDetail = view;
            view.Extension = selecedExtension.Extension;
            view.InwardNumbersCount = selecedExtension.InwardNumbers == null ? 0 : selecedExtension.InwardNumbers.Count;
            view.Name = selecedExtension.Name;
            view.Status = selecedExtension.Status;
            view.Type = Utility.GetPbxExtensionTypeName(selecedExtension.Type);
            view.OnlineTime = selecedExtension.OnlineTime;

            // The time is shown only for user (hard phone) extensions that are online.
            if (selecedExtension.Type == PbxExtensionType.User && selecedExtension.Status == PbxExtensionStatus.Online)
            {
                view.ShowOnlineTime = true;
            }
            else
            {
                view.ShowOnlineTime = false;
            }
        }

        /// <summary>
        /// Needs AddViewPbxExtensionDetail to have run first, since that call stores
        /// viewExtensionDetail.
        /// </summary>
        public void AskToShowInwardAccessView()
        {
            viewExtensionDetail.ShowInwardAccessView(this);
        }

        /// <summary>
        /// Gives the view its own copy of the numbers. When the extension has no list, view.Numbers
        /// is not assigned.
        /// </summary>
        public void AddInwardAccessView(IViewInwardAccessNumber view)
        {
            if (selecedExtension.InwardNumbers != null)
            {
                view.Numbers = new List<string>(selecedExtension.InwardNumbers);
            }
        }
    }
}
