/*
 * Measures an AudioClip in 192-sample segments and trims the near-silent lead-in and tail, then
 * reports the trimmed length through IMusicClip. Init must run first. It calls GetInfo for the
 * counts, then either FindStart and FindEnd or fixed bounds. It then derives the trimmed delay,
 * length and sample and segment counts that the accessors return; until then those values stay
 * zero.
 */
using System;
using UnityEngine;

namespace Torvavan.Audio
{
    [Serializable]
    public class Mp3MusicClip:IMusicClip
    {
        public string Name = string.Empty;
        public AudioClip Clip;
        public int Samples;
        public int Frames;
        public int Segments;
        public int StartIndex;
        public int EndIndex;
        public float RealLength;
        public float RealDelay;
        public int RealSegments;
        public int RealSamples;
        public bool AutoDetectStartIndex = true;
        public bool AutoDetectEndIndex = true;
        public float AutoDetectStartThreshold = 0.005f;
        public float AutoDetectEndThreshold = 0.005f;

        public void GetInfo()
        {
            Samples = Clip.samples;
            // An MPEG Layer III frame holds 1152 samples; six segments per frame gives 192 samples
            // per segment.
            Frames = Samples / 1152;
            Segments = Frames * 6;
        }

        public void FindStart()
        {
            float[] temp = new float[192];
            int index = 0;
            float neg = 0f;
            float pos = 0f;
            int i = 0;
            int c = 0;

            // Scans forward one block at a time. pos and neg keep the running peak over every
            // block read so far. The scan stops once any sample reaches the threshold in either
            // direction, or after Segments blocks.
            while (neg > -AutoDetectStartThreshold && pos < AutoDetectStartThreshold)
            {
                Clip.GetData(temp, index);
                for (i = 0; i < 192; i++)
                {
                    pos = Math.Max(temp[i], pos);
                    neg = Math.Min(temp[i], neg);
                }

                c++;
                index += 192;

                if (c >= Segments)
                {
                    break;
                }
            }

            // Steps back to the block that held the loud sample. Example: a first loud sample in
            // the third block leaves c at 3, so StartIndex is 2 * 192 = 384. With Segments at 0
            // the loop runs once and StartIndex is 0.
            c--;
            StartIndex = c * 192;
        }

        public void FindEnd()
        {
            float[] temp = new float[192];
            int index = Samples - 192;
            float neg = 0f;
            float pos = 0f;
            int i = 0;
            int c = 0;

            // Mirrors FindStart, walking backward from the last full block.
            while (neg > -AutoDetectEndThreshold && pos < AutoDetectEndThreshold)
            {
                Clip.GetData(temp, index);
                for (i = 0; i < 192; i++)
                {
                    pos = Math.Max(temp[i], pos);
                    neg = Math.Min(temp[i], neg);
                }

                c++;
                index -= 192;

                if (c >= Segments)
                {
                    break;
                }
            }

            c--;
            // Example: a loud sample in the second-to-last block leaves c at 1, so EndIndex is
            // Samples - 192, the end of that block.
            EndIndex = Samples - c * 192;
        }

        public void Init()
        {
            GetInfo();

            if (AutoDetectStartIndex)
            {
                FindStart();
            }
            else
            {
                StartIndex = 0;
            }

            if (AutoDetectEndIndex)
            {
                FindEnd();
            }
            else
            {
                EndIndex = Samples-1;
            }

            // The trimmed sample count is divided by 192, and each segment counts as 0.004 s.
            // Example: StartIndex 384 and EndIndex Samples - 192 trim 576 samples, which is three
            // segments, so RealDelay is 0.012 s.
            RealDelay = .004f * ((StartIndex + (Samples - EndIndex)) / 192f);
            RealLength = Clip.length - RealDelay;
            RealSamples = EndIndex - StartIndex;
            RealSegments = RealSamples / 192;
        }

        public float Length()
        {
            return RealLength;
        }

        /// <summary>
        /// Returns the untrimmed frame count, unlike the other accessors, which report trimmed
        /// values.
        /// </summary>
        public int LengthInFrames()
        {
            return Frames;
        }

        public int LengthInSegments()
        {
            return RealSegments;
        }

        public int LengthInSamples()
        {
            return RealSamples;
        }
    }
}
