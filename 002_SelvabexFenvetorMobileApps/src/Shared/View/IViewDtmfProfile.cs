/*
 * Exposes separate participant and moderator ConferenceDtmfBinding lists and a ForParticipantOnly
 * flag beside them, with error and reload callbacks.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewDtmfProfile
	{
		bool ForParticipantOnly{ get; set; }

		List<ConferenceDtmfBinding> ParticipantDtmfProfile{ get; set; }

		List<ConferenceDtmfBinding> ModeratorDtmfProfile{ get; set; }

		void ShowError(string error);

		void ReloadData();
	}
}
