/*
 * Holds two CalendarEvent lists, ConferenceEvents and CalenderEvents, an EventLoadedDays count and
 * the SelectedEvent. Own and other detail screens open through argument-free methods, while the
 * DTMF profile view receives a BlDtmfProfile.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUpcomingEvent
	{
		List<CalendarEvent> ConferenceEvents { get; set; }

		List<CalendarEvent> CalenderEvents { set; get;} 

		int EventLoadedDays{ get; set; }

		CalendarEvent SelectedEvent{ get; set; }

		void ReloadTable();

		void ShowOwnUpcomingViewDetail();

		void ShowOtherUpcomingViewDetail();

		void ShowDtmfProfileView(BlDtmfProfile blDtmfProfile);

		void ShowError(String error);
	}
}
