/*
 * Twenty-seven conference DTMF actions numbered implicitly 0 to 26, so inserting or reordering a
 * member shifts the value of every later one.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    [Serializable]
    public enum ConferenceDtmfAction
    {
        SelfMute,
        Recording,
        Lock,
        EndConference,
        Operator,
        LectureMode,
        RollCall,
        PlayParticipantCount,
        ConferenceExtension,
        LeaveConference,
        QnaAskQuestion,
        /// <summary>
        /// Poll1 to Poll5 are the consecutive values 11 to 15, and Qna follows at 16.
        /// </summary>
        Poll1,
        Poll2,
        Poll3,
        Poll4,
        Poll5,
        Qna,
        QnaPickNext,
        Dialout, 
        MicVolumeUp,
        MicVolumeDown,
        SpeakerVolumeUp,
        SpeakerVolumeDown,
        FloodGate,
        ConferenceJoin,
        ClosureExtension,        
        RollCallStart
    }
}
