/*
 * Pages a user's PBX call records backwards in time into a view and filters them by phone number.
 * AddCallLogView must run first to set the dates and create the lists. AskToLoadLogs fetches one
 * window and leaves the outcome, message and page in fields, and AfterAskToLoadLogs reads them to
 * update the view. callLog collects every record fetched, unfiltered, and is the source for
 * re-filtering.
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
   public class BlPbxCallLog
    {
       EnUser user;
       IViewPbxCallLog view;
       ResponseCode actionResult = ResponseCode.NoResponse;
       string actionMessage = string.Empty;

       DateTime startDate;
       DateTime endDate;
       List<EnPbxCallCdr> callLog;
       List< EnPbxCallCdr> newlogs;
       int retryedCount;
       /// <summary>
       /// Days covered by the next window; each successful fetch doubles it.
       /// </summary>
       int logRange;


       public BlPbxCallLog(EnUser user)
       {
           this.user = user;
       }

       public void AddCallLogView(IViewPbxCallLog view)
       {
           this.view = view;
           this.view.EndDate = endDate = DateTime.Now;
           // Start is one day ahead so that the first window, ending a day before startDate, ends
           // today.
           this.view.StartDate = startDate = endDate.AddDays(1);
           this.view.MoreDataAvailable = true;
           this.view.CallLog = new List<EnPbxCallCdr>();
           callLog = new List<EnPbxCallCdr>();
           newlogs = new List<EnPbxCallCdr>();
           logRange = 7;
       }
       public void AskToLoadLogs()
       {
           // Example: the first window runs from seven days ago to today, and the second, at 14
           // days, runs from 22 to 8 days ago.
           DateTime predictedEndDate = startDate.AddDays(-1);
           DateTime predictedStartDate = predictedEndDate.AddDays(-logRange);
           newlogs = user.GetPbxCallLog(predictedStartDate, predictedEndDate, out actionResult);
           if (actionResult == ResponseCode.Ok)
           {

               view.StartDate = startDate = predictedStartDate;

               // An empty page still moves startDate back. Just one immediate retry with a doubled
               // range follows, because retryedCount returns to zero only when a page holds
               // records.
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
                   callLog.Add(log);
               }
           }
           else
           {
               // A failed fetch leaves startDate unchanged, so the next call asks for the same
               // window; the default message appends the response code name.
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
                       actionMessage = OsSpecific.GetString("MSG_CONF_LOG_LOAD_ERROR") + actionResult.ToString();
                       break;
               }
           }
       }
       public void AfterAskToLoadLogs()
       {
           if (actionResult != ResponseCode.Ok)
           {
               view.ShowError(actionMessage);
               // NoLogsAvaiable ends paging by clearing MoreDataAvailable.
               if (actionResult == ResponseCode.NoLogsAvaiable)
               {
                   view.MoreDataAvailable = false;
                   view.ReloadView();
               }
           }

           else if (newlogs != null)
           {
               // The new page is filtered on its own and appended, so earlier pages already shown
               // keep their earlier filtering.
               if (!string.IsNullOrEmpty(view.SearchText))
                   newlogs = GetFilteredCallLogs(view.SearchText, newlogs);

               foreach (var log in newlogs)
               {
                   view.CallLog.Add(log);
               }

               newlogs.Clear();
           }

           view.ReloadView();
       }
       private List<EnPbxCallCdr> GetFilteredCallLogs(string searchText, List<EnPbxCallCdr> completeList)
       {
           if (completeList == null)
               return null;

           if (string.IsNullOrEmpty(searchText))
               return new List<EnPbxCallCdr>(completeList);

           searchText = searchText.ToLower();

           List<EnPbxCallCdr> filteredlist = new List<EnPbxCallCdr>();
           foreach (var log in completeList)
           {
               // The match is a lower-cased substring test on the phone number.
               if (log.Phone.ToLower().Contains(searchText)
                 
               )
               {
                   filteredlist.Add(log);
               }
           }
           return filteredlist;
       }
       public void AskToFilterLogs()
       {
           if (callLog != null)
           {
               // Rebuilds the shown list from the full history, so widening the search restores
               // records.
               view.CallLog = GetFilteredCallLogs(view.SearchText, callLog);
               view.ReloadView();
           }
       }
       
    }

}
