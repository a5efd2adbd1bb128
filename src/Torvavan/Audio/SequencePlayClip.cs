/*
 * Sequence entry that plays one part of the composition. Init caches the part's length, segment
 * count and sample count, and PreLoad queues the part on the manager's next AudioSource.
 */
using UnityEngine;
namespace Torvavan.Audio
{
	[System.Serializable]
	public class SequencePlayClip : IMusicSequence
	{
		public int ClipIndex;
		public int Loops = 1;
		
		public int Next = -1;
		
		public float _length;
		public int _segments;
		public int _samples;
		
		public void Init(MusicManager manager)
		{
			_length = manager.Composition.Parts[ClipIndex].Length();
			_segments = manager.Composition.Parts[ClipIndex].LengthInSegments();
			_samples = manager.Composition.Parts[ClipIndex].LengthInSamples();
		}
		
		
		public void Play(MusicManager manager)
		{
		}
		
		public void Pause(MusicManager manager)
		{
		}
		
		public void PreLoad(MusicManager manager)
		{
			var nextPlayer = manager.GetNextPlayer();
			nextPlayer.Stop();
			nextPlayer.clip = manager.Composition.Parts[ClipIndex].Clip;
			// Playback starts at the part's StartIndex sample. When the manager is playing, the
			// source is delayed by the time left in the current part: a 10 s part at 7.5 s starts
			// it 2.5 s later.
			nextPlayer.timeSamples = manager.Composition.Parts[ClipIndex].StartIndex;
			
			var timeLeft = manager.Composition.GetCurrent().Length() - manager.GetCurrentPlayer().time;
			if (manager.Playing)
				manager.GetNextPlayer().PlayDelayed(timeLeft);
		}
		
		public float Length()
		{
			return _length;
		}

		public int LengthInSegments()
		{
			return _segments;
		}
		
		public int LengthInSamples()
		{
			return _samples;
		}
	}
}
