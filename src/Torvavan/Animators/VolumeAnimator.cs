/*
 * Fades one AudioSource on the same object from its current volume to a target through the easing
 * animator base. Play records the start, destination and difference. UpdateState writes the start
 * plus the difference times the inherited Multiplier, and FinalState writes the target.
 */
using UnityEngine;

namespace Torvavan.Animators
{
    public class VolumeAnimator : AbstractEasingAnimator
    {
        public AudioSource AudioSource;
        public float StartVolume;
        public float DestinationVolume;
        public float DiffVolume;
        public float TempAdder;

        public void Play(float duration, float destination)
        {
            Play(duration, destination, null, 0f, null);
        }

        public void Play(float duration, float destination, Easing easing)
        {
            Play(duration, destination, easing, 0f, null);
        }

        public void Play(float duration, float destination, DoneCallback onDone)
        {
            Play(duration, destination, null, 0f, onDone);
        }

        public void Play(float duration, float destination, float delay)
        {
            Play(duration, destination, null, delay, null);
        }

        public void Play(float duration, float destination, Easing easing, float delay)
        {
            Play(duration, destination, easing, delay, null);
        }

        public void Play(float duration, float destination, Easing easing, DoneCallback onDone)
        {
            Play(duration, destination, easing, 0f, onDone);
        }

        public void Play(float duration, float destination, float delay, DoneCallback onDone)
        {
            Play(duration, destination, null, delay, onDone);
        }

        public void Play(float duration, float destination, Easing easing, float delay, DoneCallback onDone)
        {
            // Fetched on every call, replacing any AudioSource assigned beforehand, so UpdateState
            // depends on a prior Play.
            AudioSource = GetComponent<AudioSource>();

            if (easing == null)
            {
                easing = new Easing(Easings.Linear);
            }

            Delay = delay;

            if (delay > 0)
            {
                IsWaiting = true;
            }

            DoneCallbackFunction = onDone;
            EasingFunction = easing;
            Duration = duration;

            StartVolume = AudioSource.volume;
            DestinationVolume = destination;
            // Every shorter overload forwards here. Example: volume 1 to destination 0 gives
            // DiffVolume -1, so Multiplier 0.3 sets the volume to 0.7.
            DiffVolume = DestinationVolume - StartVolume;

            CurrentTime = 0f;
            IsActive = true;
        }

        protected override void UpdateState()
        {
            AudioSource.volume = StartVolume + DiffVolume * Multiplier;
        }

        protected override void FinalState()
        {
            AudioSource.volume = DestinationVolume;
        }

    }
}
