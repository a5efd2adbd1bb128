/*
 * Measures an AudioClip. GetInfo counts samples, frames and segments, then scans inward from each
 * end in 192-sample blocks for the first block holding a sample at or beyond ±0.005. It stores
 * those block positions as StartIndex and EndIndex, then derives RealDelay and RealLength from the
 * amount trimmed.
 */
using System;
using UnityEngine;
namespace Torvavan.Audio
{
	[Serializable]
	public class MusicClip
	{
		public AudioClip Clip;
		public int Samples;
		public int Frames;
		public int Segments;
		public int StartIndex;
		public int EndIndex;
		public float RealLength;
		public float RealDelay;
		
		const int SEGMENT_SIZE = 192;
		const int SAMPLES_PER_FRAME = 1152;

		public void GetInfo()
		{
			Samples = Clip.samples;
			Frames = Samples / SAMPLES_PER_FRAME - 1;
			Segments = Frames * 6;
			FindStart();
			FindEnd();
			
			// For example, StartIndex 384 and 192 samples trimmed at the end give 0.004 × (576 /
			// 192) = 0.012.
			RealDelay = 0.004f*((StartIndex + (Samples - EndIndex))/(SAMPLES_PER_FRAME/6f));
			RealLength = Clip.length - RealDelay;
		}
		
		public void FindStart()
		{
			float[] sample = new float[SEGMENT_SIZE];
			int offset = 0;
			float average = 0;
			float min = 0;
			float max = 0;
			int j = 0;
			int i = 0;
			// min and max are never reset between blocks, so the loop stops right after the first
			// block with a loud sample, or after Segments blocks.
			while ( min > -.005f && max < .005f )
			{
				Clip.GetData(sample, offset);
				
				average = 0;
				for ( j = 0; j < SEGMENT_SIZE; j++ )
				{
					average += sample[j];
					max = Math.Max(sample[j], max);
					min = Math.Min(sample[j], min);
				}
				average /= SEGMENT_SIZE;
				
				i++;
				offset += SEGMENT_SIZE;
				
				if ( i >= Segments )
					break;
			}
			
			// i counts the blocks read, so decrementing gives the last block's index: quiet blocks
			// 0 and 1 followed by a loud block 2 yield StartIndex 384.
			i--;
			StartIndex = i * SEGMENT_SIZE;
		}
		
		public void FindEnd()
		{
			float[] sample = new float[SEGMENT_SIZE];
			int offset = Samples - SEGMENT_SIZE;
			float average = 0;
			float min = 0;
			float max = 0;
			int j = 0;
			int i = 0;
			while ( min > -.005f && max < .005f )
			{
				Clip.GetData(sample, offset);
				
				average = 0;
				for ( j = 0; j < SEGMENT_SIZE; j++ )
				{
					average += sample[j];
					max = Math.Max(sample[j], max);
					min = Math.Min(sample[j], min);
				}
				average /= SEGMENT_SIZE;
				
				i++;
				offset -= SEGMENT_SIZE;
				
				if ( i >= Segments )
					break;
			}
			
			i--;
			// For example, a loud final block gives i 1, then 0, so EndIndex is Samples; a loud
			// second-to-last block gives Samples − 192.
			EndIndex = Samples - i * SEGMENT_SIZE;
		}
	}
}
