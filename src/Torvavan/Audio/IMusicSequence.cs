/*
 * Sequence lifecycle driven by a MusicManager: init, preload, play and pause, plus three length
 * queries.
 */
using UnityEngine;

namespace Torvavan.Audio {
	public interface IMusicSequence {
		void Init(MusicManager manager);
		void Play(MusicManager manager);
		void Pause(MusicManager manager);
		void PreLoad(MusicManager manager);

		float Length();
		int LengthInSegments();
		int LengthInSamples();
	}
}
