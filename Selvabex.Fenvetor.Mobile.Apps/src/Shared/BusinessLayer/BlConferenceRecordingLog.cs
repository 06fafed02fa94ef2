/*
 * Pages a user's conference recording records backwards in time into a view, filters them by
 * conference name, and plays or downloads single recordings. AddView must run first: it registers
 * the download-completion callback, sets the dates and creates the lists. AskToLoadLogs fetches
 * one window and stores the outcome, message and page in fields, and AfterAskToLoadLogs reads
 * those fields to update the view, so the two are called in that order. recordingLog keeps every
 * fetched record unfiltered, while the view's list holds only records matching the search text.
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
   public class BlConferenceRecordingLog
    {
       EnUser user;
       IViewConferenceRecordingLog view;
       ResponseCode actionResult = ResponseCode.NoResponse;
       string actionMessage = string.Empty;

       DateTime startDate;
       DateTime endDate;
       List<ConferenceRecordingCdr> recordingLog;
       List<ConferenceRecordingCdr> newlogs;
       int retryedCount;
       /// <summary>
       /// Width in days of the next window; it doubles after every successful fetch, so the windows
       /// grow to 7, 14, 28 days and so on.
       /// </summary>
       int logRange;


       public BlConferenceRecordingLog(EnUser user)
       {
           this.user = user;
       }
       public void OnDownLoadComplete(string id)
       {
           // Only ids in the currently shown, possibly filtered list are handled here; other ids
           // stay in DownloadingList.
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
   
       public void AddView(IViewConferenceRecordingLog viewConferenceRecordingLog )
       {
           view = viewConferenceRecordingLog;
           view.DownloadingList = OsSpecific.RegisterDownloadComplitionCallBack(OnDownLoadComplete);
           if (view.DownloadingList == null)
           {
               view.DownloadingList = new List<string>();
           }
           view.EndDate = endDate = DateTime.Now;
           // Start is set one day ahead so that the first window, which ends at startDate minus
           // one day, ends today.
           view.StartDate = startDate = endDate.AddDays(1);
           view.MoreDataAvailable = true;
           view.RecordingLog = new List<ConferenceRecordingCdr>();
           recordingLog = new List<ConferenceRecordingCdr>();
           newlogs = new List<ConferenceRecordingCdr>();
           logRange = 7;
               
       }
       public void AskToLoadLogs()
       {
           // Example: on the first call the window runs from seven days ago to today; on the next,
           // with logRange 14, it runs from 22 days ago to 8 days ago.
           DateTime predictedEndDate = startDate.AddDays(-1);
           DateTime predictedStartDate = predictedEndDate.AddDays(-logRange);
           newlogs = user.GetConferenceRecordingLog(predictedStartDate, predictedEndDate, out actionResult);
           if (actionResult == ResponseCode.Ok)
           {

               // startDate moves back even when the page is empty, so the next call asks for older
               // days.
               view.StartDate = startDate = predictedStartDate;

               if (newlogs == null || newlogs.Count == 0)
               {
                   // One retry per empty run: an empty 7-day page is followed at once by a 14-day
                   // request, and if that is also empty, logRange is left at 28. Later empty pages
                   // don't retry until a non-empty page resets retryedCount.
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
               // On failure startDate and logRange stay as they were, so the next call asks for
               // the same window again.
               switch (actionResult)
               {
                   case ResponseCode.AuthenticationError:
                       actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                       break;

                   case ResponseCode.NoLogsAvaiable:
                       actionMessage = OsSpecific.GetString("MSG_NO_LOGS_AVAIABLE");
                       break;
                   case ResponseCode.LoginPasswordExpired:
                       actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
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
               // NoLogsAvaiable is taken to mean nothing is older, so paging stops.
               if (actionResult == ResponseCode.NoLogsAvaiable)
               {
                   view.MoreDataAvailable = false;
                   view.ReloadView();
               }
           }

           else if (newlogs != null)
           {
               // Only the new page is filtered, then appended to the shown list, which already
               // holds the filtered earlier pages.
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
       public void AskToFilterConferenceLogs()
       {
           if (recordingLog != null)
           {
               // Filters the full history rather than the shown list, so a shorter search text
               // brings hidden records back.
               view.RecordingLog = GetFilteredRecordingLogs(view.SearchText, recordingLog);
               view.ReloadView();
           }
       }
       private List<ConferenceRecordingCdr> GetFilteredRecordingLogs(string searchText, List<ConferenceRecordingCdr> completeList)
       {
           if (completeList == null)
               return null;

           if (string.IsNullOrEmpty(searchText))
               return new List<ConferenceRecordingCdr>(completeList);

           // Both sides are lower-cased before the substring test, so "sales" matches "Q3 Sales
           // Review".
           searchText = searchText.ToLower();

           List<ConferenceRecordingCdr> filteredlist = new List<ConferenceRecordingCdr>();
           foreach (var log in completeList)
           {
               if (
                   log.ConferenceName.ToLower().Contains(searchText)
               )
               {
                   filteredlist.Add(log);
               }
           }
           return filteredlist;
       }
       public void AskToPlayRecording()
       {
           // A recording already on the device is played from its path. Otherwise a download to
           // that same path starts, and the id stays in DownloadingList until OnDownLoadComplete
           // removes it; completion doesn't start playback.
           if (OsSpecific.IsRecordingAvailable(view.SelectedLog.Id))
           {
               view.PlayRecording(OsSpecific.GetRecordingPath(view.SelectedLog.Id));
               view.PlayingRecordingId = view.SelectedLog.Id;
           }
           else
           {
               user.GetConferenceRecording(view.SelectedLog.Id, OsSpecific.GetRecordingPath(view.SelectedLog.Id));
               view.DownloadingList.Add(view.SelectedLog.Id);
           }

           view.ReloadView();
       }
       
    }

}
