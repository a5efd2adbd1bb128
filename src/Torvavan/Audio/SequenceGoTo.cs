/*
 * Sequence entry that plays nothing and has zero length. When asked to preload, it redirects the
 * composition's next index to IndexToGoTo and preloads that entry instead.
 */
using UnityEngine;
namespace Torvavan.Audio
{
	public class SequenceGoTo : IMusicSequence
	{
		public int IndexToGoTo;
		
		public void Init(MusicManager manager)
		{
		}
		
		public void Play(MusicManager manager)
		{
		}
		
		public void Pause(MusicManager manager)
		{
		}
		
		public void PreLoad(MusicManager manager)
		{
			manager.Composition.SequenceNext = IndexToGoTo;
			manager.Composition.SequenceList[IndexToGoTo].PreLoad(manager);
		}
		
		public float Length()
		{
			return 0;
		}

		public int LengthInSegments()
		{
			return 0;
		}
		
		public int LengthInSamples()
		{
			return 0;
		}
	}
}
