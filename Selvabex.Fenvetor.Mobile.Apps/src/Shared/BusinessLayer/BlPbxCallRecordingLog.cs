/*
 * Pages a user's PBX call recording records backwards in time into a view, filters them by phone
 * number, and plays or downloads single recordings. AddView must run first: it registers the
 * download-completion callback, takes over the ids of downloads in progress, sets the dates and
 * creates the lists. AskToLoadLogs fetches a window and stores the result code, message and page
 * in fields, which AfterAskToLoadLogs then uses to update the view. CloseBl undoes the callback
 * registration. recordingLog holds every fetched record, unfiltered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
   public class BlPbxCallRecordingLog
    {
       EnUser user;
       IViewPbxCallRecordingLog view;
       ResponseCode actionResult = ResponseCode.NoResponse;
       string actionMessage = string.Empty;

       DateTime startDate;
       DateTime endDate;
       List<PbxCallRecordingCdr> recordingLog;
       List<PbxCallRecordingCdr> newlogs;
       int retryedCount;
       /// <summary>
       /// Days in the next window; doubled after each successful fetch.
       /// </summary>
       int logRange;


       public BlPbxCallRecordingLog(EnUser user)
       {
           this.user = user;
       }
       public void OnDownLoadComplete(string id)
       {
           // Ids not in the shown, possibly filtered list are ignored and stay in DownloadingList.
           if (view.RecordingLog.Find(obj => obj.Id == id) != null)
           {
               view.DownloadingList.Remove(id);

               view.ReloadViewInMainThread();
                   
           }
       }
       public void CloseBl()
       {
           OsSpecific.UnRegisterDownloadComplitionCallBack(OnDownLoadComplete);
       }
   
       public void AddView(IViewPbxCallRecordingLog viewPbxCallRecordingLog )
       {
           view = viewPbxCallRecordingLog;
           // A null result from the registration is replaced with an empty list so later Add and
           // Remove calls have a list.
           view.DownloadingList = OsSpecific.RegisterDownloadComplitionCallBack(OnDownLoadComplete);
           if (view.DownloadingList == null)
           {
               view.DownloadingList = new List<string>();
           }
           view.EndDate = endDate = DateTime.Now;
           // Set one day ahead so that the first window, ending one day before startDate, ends
           // today.
           view.StartDate = startDate = endDate.AddDays(1);
           view.MoreDataAvailable = true;
           view.RecordingLog = new List<PbxCallRecordingCdr>();
           recordingLog = new List<PbxCallRecordingCdr>();
           newlogs = new List<PbxCallRecordingCdr>();
           logRange = 7;
               
       }
       public void AskToLoadLogs()
       {
           // Example: the first window is seven days ago to today; the next, with logRange 14, is
           // 22 days ago to 8 days ago.
           DateTime predictedEndDate = startDate.AddDays(-1);
           DateTime predictedStartDate = predictedEndDate.AddDays(-logRange);
           newlogs = user.GetPbxCallRecordingLog(predictedStartDate, predictedEndDate, out actionResult);
           if (actionResult == ResponseCode.Ok)
           {

               view.StartDate = startDate = predictedStartDate;

               // Even an empty page moves startDate back. Only one immediate retry, with double
               // the range, happens until a page with records resets retryedCount.
               if (newlogs == null || newlogs.Count == 0)
               {
                   if (retryedCount < 1)
                   {
                       logRange *= 2;
                       retryedCount++;
                       AskToLoadLogs();
                       return;
                   }

                   logRange *= 2;
                   return;
               }
               retryedCount = 0;
               logRange *= 2;
               foreach (var log in newlogs)
               {
                   recordingLog.Add(log);
               }
           }
           else
           {
               // On failure nothing moves, so the next call repeats the same window; unknown codes
               // get their name appended to the message.
               switch (actionResult)
               {
                   case ResponseCode.AuthenticationError:
                       actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                       break;
                   case ResponseCode.LoginPasswordExpired:
                       actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                       break; 
                   case ResponseCode.NoLogsAvaiable:
                       actionMessage = OsSpecific.GetString("MSG_NO_LOGS_AVAIABLE");
                       break;
                   default:
                       actionMessage = OsSpecific.GetString("MSG_CONF_REC_LOAD_ERROR") + actionResult.ToString();
                       break;
               }
           }
       }
       public void AfterAskToLoadLogs()
       {
           if (actionResult != ResponseCode.Ok)
           {
               view.ShowError(actionMessage);
               // NoLogsAvaiable is taken as the end of the history, so loading more is turned
               // off.
               if (actionResult == ResponseCode.NoLogsAvaiable)
               {
                   view.MoreDataAvailable = false;
                   view.ReloadView();
               }
           }

           else if (newlogs != null)
           {
               // Only the new page is filtered before it is appended to the shown list.
               if (!string.IsNullOrEmpty(view.SearchText))
                   newlogs = GetFilteredRecordingLogs(view.SearchText, newlogs);

               foreach (var log in newlogs)
               {
                   view.RecordingLog.Add(log);
               }

               newlogs.Clear();
           }

           view.ReloadView();
       }
       public void AskToFilterLogs()
       {
           if (recordingLog != null)
           {
               // The filter runs over the full history, so a shorter search text brings hidden
               // records back.
               view.RecordingLog = GetFilteredRecordingLogs(view.SearchText, recordingLog);
               view.ReloadView();
           }
       }
       private List<PbxCallRecordingCdr> GetFilteredRecordingLogs(string searchText, List<PbxCallRecordingCdr> completeList)
       {
           if (completeList == null)
               return null;

           if (string.IsNullOrEmpty(searchText))
               return new List<PbxCallRecordingCdr>(completeList);

           searchText = searchText.ToLower();

           List<PbxCallRecordingCdr> filteredlist = new List<PbxCallRecordingCdr>();
           foreach (var log in completeList)
           {
               // Lower-cased substring match on the phone number.
               if (log.Phone.ToLower().Contains(searchText)
                 
               )
               {
                   filteredlist.Add(log);
               }
           }
           return filteredlist;
       }
       public void AsktoPlayRecording()
       {
           // A recording already on the device plays from its path. Otherwise it is downloaded to
           // that path and its id waits in DownloadingList until OnDownLoadComplete removes it;
           // playback then needs another call.
           if (OsSpecific.IsRecordingAvailable(view.SelectedLog.Id))
           {
               view.PlayRecording(OsSpecific.GetRecordingPath(view.SelectedLog.Id));
               view.PlayingRecordingId = view.SelectedLog.Id;
           }
           else
           {
               user.GetPbxCallRecording(view.SelectedLog.Id, OsSpecific.GetRecordingPath(view.SelectedLog.Id));
               view.DownloadingList.Add(view.SelectedLog.Id);
           }

           view.ReloadView();
       }
       
    }

}
