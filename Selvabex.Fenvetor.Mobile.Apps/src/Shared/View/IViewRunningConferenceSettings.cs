/*
 * Settings of a running conference: room size and its maximum, roll-call and tone toggles, and
 * stop-on-moderator-exit.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewRunningConferenceSettings
	{
		int RoomSize { get; set; }

		/// <summary>
		/// RoomSize and MaxRoomSize are separate ints, holding a current value and a cap side by
		/// side.
		/// </summary>
		int MaxRoomSize{ get; set; }

		bool RollCall{ get; set; }

		bool RollCallNameOnEntry{ get; set; }

		bool RollCallNameOnExit{ get; set; }

		bool EnterTone{ get; set; }

		bool ExitTone { get; set; }

		bool StopConferenceOnModeratorExit{ get; set; }

		void ShowMessageAndClose (string message);

		void ShowError (string error);
	}
}
