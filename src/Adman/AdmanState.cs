/*
 * Defines the states an ad can report during fetching and playback, including quartile progress
 * markers and an error state. Also declares callback signatures for state, progress, banner,
 * success and failure, and a source interface pairing Request with OnSuccess and OnFail events.
 */
using FyberPlugin;

namespace Adman {
	public enum AdmanState {
		Initial,
		FetchingInfo,
		
		FirstQuartile,
		Midpoint,
		SecondQuartile,
		ThirdQuartile,
		
		ReadyForPlayback,
		MissingAd,
		PlaybackAction,
		Playing,
		Rewind,
		
		Paused,
		Impression,
		PlaybackStarted,
		PlaybackResumed,
		PlaybackStopped,
		PlaybackCompleted,
		
		Error
	}

	public delegate void StateChangedDelegate(AdmanState state);
	public delegate void ChangeProgressDelegate(float position, float length);
	public delegate void BannerStringDelegate(string val);
	public delegate void BannerEmptyDelegate();
	public delegate void OnSuccessDelegate(AdmanData data);
	public delegate void OnErrorDelegate(string msg);

	public interface IAdmanSource
	{
		event OnErrorDelegate OnFail;
		event OnSuccessDelegate OnSuccess;
		void Request(AdmanId id, UserId userId, string preview);
	}
}
