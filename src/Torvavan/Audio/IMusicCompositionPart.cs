/*
 * Part of a composition, played through a MusicManager and resettable.
 */
using UnityEngine;

namespace Torvavan.Audio {
	public interface IMusicCompositionPart {
		void Play(MusicManager manager);
		void Reset();
	}
}
