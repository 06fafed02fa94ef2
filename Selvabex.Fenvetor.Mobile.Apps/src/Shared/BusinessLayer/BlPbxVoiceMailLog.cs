/*
 * Pages a user's PBX voicemail records backwards in time into a view, filters them by phone
 * number, and plays or downloads single voicemails. AddView must run first: it registers the
 * download-completion callback, sets the dates and creates the lists. AskToLoadLogs fetches one
 * window and stores the outcome in fields, and AfterAskToLoadLogs reads them to update the view.
 * The recordingLog field holds every voicemail record fetched, unfiltered, and is the source for
 * AskToFilterLogs.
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
   public class BlPbxVoiceMailLog
    {
       EnUser user;
       IViewPbxVoiceMailLog view;
       ResponseCode actionResult = ResponseCode.NoResponse;
       string actionMessage = string.Empty;

       DateTime startDate;
       DateTime endDate;
       List<PbxVoiceMailCdr> recordingLog;
       List<PbxVoiceMailCdr> newlogs;
       int retryedCount;
       /// <summary>
       /// Days in the next window, starting at 7 and doubling after each successful fetch.
       /// </summary>
       int logRange;


       public BlPbxVoiceMailLog(EnUser user)
       {
           this.user = user;
       }
       public void OnDownLoadComplete(string id)
       {
           // Only ids in the shown, possibly filtered voicemail list are handled; others stay in
           // DownloadingList.
           if (view.VoiceMailLog.Find(obj => obj.Id == id) != null)
           {
               view.DownloadingList.Remove(id);

               view.ReloadViewInMainThread();
                   
           }
       }
       public void CloseBl()
       {
           OsSpecific.UnRegisterDownloadComplitionCallBack(OnDownLoadComplete);
       }
   
       public void AddView(IViewPbxVoiceMailLog viewPbxVoiceMailLog )
       {
           view = viewPbxVoiceMailLog;
           view.DownloadingList = OsSpecific.RegisterDownloadComplitionCallBack(OnDownLoadComplete);
           if (view.DownloadingList == null)
           {
               view.DownloadingList = new List<string>();
           }
           view.EndDate = endDate = DateTime.Now;
           // One day ahead, so that the first window, which ends a day before startDate, ends
           // today.
           view.StartDate = startDate = endDate.AddDays(1);
           view.MoreDataAvailable = true;
           view.VoiceMailLog = new List<PbxVoiceMailCdr>();
           recordingLog = new List<PbxVoiceMailCdr>();
           newlogs = new List<PbxVoiceMailCdr>();
           logRange = 7;
               
       }
       public void AskToLoadLogs()
       {
           // Example: the first window covers seven days ago to today; the second, at 14 days,
           // covers 22 to 8 days ago.
           DateTime predictedEndDate = startDate.AddDays(-1);
           DateTime predictedStartDate = predictedEndDate.AddDays(-logRange);
           newlogs = user.GetPbxVoiceMailLog(predictedStartDate, predictedEndDate, out actionResult);
           if (actionResult == ResponseCode.Ok)
           {

               view.StartDate = startDate = predictedStartDate;

               // startDate moves back on an empty page too. The single retry doubles the range;
               // later empty pages skip the retry until records arrive and reset retryedCount.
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
               // A failure keeps startDate and logRange, so the same window is asked for next
               // time.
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
               // NoLogsAvaiable turns paging off for good in this view.
               if (actionResult == ResponseCode.NoLogsAvaiable)
               {
                   view.MoreDataAvailable = false;
                   view.ReloadView();
               }
           }

           else if (newlogs != null)
           {
               // The new page alone is filtered and appended to what is already shown.
               if (!string.IsNullOrEmpty(view.SearchText))
                   newlogs = GetFilteredLogs(view.SearchText, newlogs);

               foreach (var log in newlogs)
               {
                   view.VoiceMailLog.Add(log);
               }

               newlogs.Clear();
           }

           view.ReloadView();
       }
       public void AskToFilterLogs()
       {
           if (recordingLog != null)
           {
               // Re-filters the full history, so clearing the search text shows every voicemail
               // again.
               view.VoiceMailLog = GetFilteredLogs(view.SearchText, recordingLog);
               view.ReloadView();
           }
       }
       private List<PbxVoiceMailCdr> GetFilteredLogs(string searchText, List<PbxVoiceMailCdr> completeList)
       {
           if (completeList == null)
               return null;

           if (string.IsNullOrEmpty(searchText))
               return new List<PbxVoiceMailCdr>(completeList);

           searchText = searchText.ToLower();

           List<PbxVoiceMailCdr> filteredlist = new List<PbxVoiceMailCdr>();
           foreach (var log in completeList)
           {
               if (log.Phone.ToLower().Contains(searchText)
                 
               )
               {
                   filteredlist.Add(log);
               }
           }
           return filteredlist;
       }
       public void AsktoPlayVoiceMail()
       {
           // A voicemail already on the device plays from its path; otherwise it is downloaded
           // there and its id stays in DownloadingList until OnDownLoadComplete removes it,
           // without starting playback.
           if (OsSpecific.IsRecordingAvailable(view.SelectedLog.Id))
           {
               view.PlayRecording(OsSpecific.GetRecordingPath(view.SelectedLog.Id));
               view.PlayingRecordingId = view.SelectedLog.Id;
           }
           else
           {
               user.GetPbxVoiceMail(view.SelectedLog.Id, OsSpecific.GetRecordingPath(view.SelectedLog.Id));
               view.DownloadingList.Add(view.SelectedLog.Id);
           }

           view.ReloadView();
       }
       
    }

}
