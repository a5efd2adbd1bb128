/*
 * Music clip contract: Init, then its length in several units.
 */
using UnityEngine;

namespace Torvavan.Audio {
	public interface IMusicClip {
		void Init();
		float Length();
		int LengthInFrames();
		int LengthInSegments();
		int LengthInSamples();
	}
}
