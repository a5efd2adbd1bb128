/*
 * Plays a composition as a chain of parts, rotating through the AudioSources in Players so the
 * next part can be queued on one source while the current one plays. The expected order is
 * LoadComposition, then Init, then Play or FadeIn. While Playing is true, FixedUpdate counts
 * FixedFrame. Halfway through a part the load trigger preloads the next part into the next source.
 * At the part's end the play trigger steps the current source and the sequence index, then
 * recomputes both triggers from the new current part.
 */
using Torvavan;
using Torvavan.Animators;
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Audio;
public class MusicManager : MonoBehaviour
{
	public MusicComposition Composition;
	private MusicManagerVolumeAnimator _volumeAnimator = null;
	private MusicManagerPitchAnimator _pitchAnimator = null;
	private Delayer _delayer = null;
	public int CurrentPart = 0;
	public int NextPart = 1;
	public int LoadTrigger = -1;
	public int PlayTrigger = -1;
	
	public int CurrentPlayer = 0;
	public int NextPlayer = 1;
	public AudioSource[] Players;
	
	public float SwapTime;
	
	public int FixedFrame = 0;
	public int SegmentDiff = 0;
	
	public bool Playing;
	public MusicManagerVolumeAnimator VolumeAnimator {
		get {
			return _volumeAnimator ?? (_volumeAnimator = GetComponent<MusicManagerVolumeAnimator>());
		}
	}
	public MusicManagerPitchAnimator PitchAnimator {
		get {
			return _pitchAnimator ?? (_pitchAnimator = GetComponent<MusicManagerPitchAnimator>());
		}
	}
	public Delayer Delayer {
		get {
			return _delayer ?? (_delayer = GetComponent<Delayer>());
		}
	}
	
	public void LoadComposition(string compositionName)
	{
		this.Composition = new MusicComposition();
		this.Composition.Load(compositionName);
	}
	
	public void Init(int startIndex = 0)
	{
		FixedFrame = 0;
		CurrentPlayer = 0;
		// NextPlayer equals CurrentPlayer here, so the PreLoad below, which always targets
		// GetNextPlayer, loads the first part into Players[0]; FindNextPlayer then moves
		// NextPlayer on.
		NextPlayer = 0;
		
		Composition.Init(this, startIndex);
		Composition.GetCurrent().PreLoad(this);
		
		FindNextPlayer();
		// Triggers are counted in FixedFrame steps: a 4 s part starting at frame 0 gives
		// LoadTrigger 100 and PlayTrigger 200.
		LoadTrigger = FixedFrame + (int)((Composition.GetCurrent().Length()/2)/0.02f);
		PlayTrigger = FixedFrame + (int)(Composition.GetCurrent().Length()/0.02f);
	}
	
	
	
	
	public bool NextPaused = false;
	
	public void Play()
	{
		// When muted, Play returns before Playing is set, so FixedFrame does not advance and no
		// trigger fires.
		if (Assets.Torvavan.Seldelio.Globals.IsMusicMute) {
			return;
		}
		// Playing is set before the PreLoad below so that PreLoad schedules the next source with
		// PlayDelayed rather than only loading it.
		Playing = true;
		
		if (NextPaused)
		{
			var timeLeft = Composition.GetCurrent().Length() - GetCurrentPlayer().time;
			if (timeLeft > 0)
			{
				Composition.GetNext().PreLoad(this);
			}
			else
			{
				// No time is left in the current part, so the paused next source is resumed
				// directly.
				GetNextPlayer().Play();
			}
			NextPaused = false;
		}
		GetCurrentPlayer().Play();
	}


	public void Pause()
	{
		// Clearing Playing stops FixedFrame from advancing, which keeps the triggers in step with
		// the paused audio.
		Playing = false;
		GetCurrentPlayer().Pause();
		if (GetNextPlayer().isPlaying)
		{
			NextPaused = true;
			GetNextPlayer().Pause();
		}
	}
	
	
	
	
	public void FadeIn(float duration = 1f, float delay = 0.0f)
	{
		for (var i = 0; i < Players.Length; ++i)
		{
			Players[i].volume = 0;
		}
		VolumeAnimator.Play(duration, 1f, new Easing(Easings.OutQuintic), delay);
		
		// Delayer holds a single pending call, so this replaces any call it already holds.
		Delayer.DelayedCall(delay, new Torvavan.DoneCallback(Play));
	}
	
	public void FadeOut(float duration = 1f, float delay = 0.0f)
	{
		VolumeAnimator.Play(duration, 0f, new Easing(Easings.InQuadric), delay);
	}
	
	public void PitchOut(float duration = 1f, float delay = 0.0f)
	{
		PitchAnimator.Play(duration, 0f, new Easing(Easings.InQuadric), delay);
	}
	
	
	public void OnLoadTrigger()
	{
		Composition.GetNext().PreLoad(this);
		// For example, a part of 23 segments gives SegmentDiff 3.
		this.SegmentDiff = Composition.GetCurrent().LengthInSegments() % 5;
	}
	
	public void OnPlayTrigger()
	{
		Composition.GetNext().Play(this);
		StepPlayer();
		
		Composition.StepSequence();
		this.LoadTrigger = FixedFrame + (int)((Composition.GetCurrent().Length()/2)/0.02f);
		this.PlayTrigger = FixedFrame + (int)(Composition.GetCurrent().Length()/0.02f);
	}
	
	
	private void FixedUpdate()
	{
		if (Playing)
		{
			// The play trigger is tested first, so when both triggers fall on the same frame, as
			// with a zero-length part, only OnPlayTrigger runs.
			if (FixedFrame == PlayTrigger)
			{
				OnPlayTrigger();
			}
			else if(FixedFrame == LoadTrigger)
			{
				OnLoadTrigger();
			}
			FixedFrame += 1;
		}
	}
	
	
	public void StepPlayer()
	{
		CurrentPlayer = NextPlayer;
		FindNextPlayer();
	}
	
	public void FindNextPlayer()
	{
		NextPlayer = CurrentPlayer + 1;
		// Wraps around the array: with two players, current 1 gives next 0.
		if (NextPlayer >= Players.Length)
		{
			NextPlayer = 0;
		}
	}
	
	public AudioSource GetCurrentPlayer()
	{
		return Players[CurrentPlayer];
	}
	
	public AudioSource GetNextPlayer()
	{
		return Players[NextPlayer];
	}
}
