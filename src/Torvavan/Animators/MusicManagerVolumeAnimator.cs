/*
 * Fades the volume of every player held by a MusicManager on the same object, using the easing
 * animator base. Play records the start, target and difference along with the timing fields on the
 * base. UpdateState writes the start plus the difference times the inherited Multiplier to each
 * player, and FinalState writes the exact target.
 */
using UnityEngine;

namespace Torvavan.Animators
{
    public class MusicManagerVolumeAnimator : AbstractEasingAnimator
    {
        public MusicManager MusicManager;
        /// <summary>
        /// Loop counter kept as a field and reused by UpdateState and FinalState.
        /// </summary>
        private int _tempI;
        public float StartVolume;
        public float DestinationVolume;
        public float DiffVolume;
        public float TempAdder;

        public void Play(float duration, float destination)
        {
            this.Play(duration, destination, null, 0f, null);
        }

        public void Play(float duration, float destination, Easing easing)
        {
            this.Play(duration, destination, easing, 0f, null);
        }

        public void Play(float duration, float destination, DoneCallback onDone)
        {
            this.Play(duration, destination, null, 0f, onDone);
        }

        public void Play(float duration, float destination, float delay)
        {
            this.Play(duration, destination, null, delay, null);
        }

        public void Play(float duration, float destination, Easing easing, float delay)
        {
            this.Play(duration, destination, easing, delay, null);
        }

        public void Play(float duration, float destination, Easing easing, DoneCallback onDone)
        {
            this.Play(duration, destination, easing, 0f, onDone);
        }

        public void Play(float duration, float destination, float delay, DoneCallback onDone)
        {
            this.Play(duration, destination, null, delay, onDone);
        }

        /// <summary>
        /// Every shorter overload forwards here with null easing, zero delay or no callback. The
        /// start volume is read only from the current player, but both state methods write every
        /// player, so all players end up at the same values. Example: current player at 0.2 and
        /// destination 0.8 give DiffVolume 0.6.
        /// </summary>
        public void Play(float duration, float destination, Easing easing, float delay, DoneCallback onDone)
        {
            // Looked up on each call, so UpdateState and FinalState rely on an earlier Play having
            // set MusicManager.
            this.MusicManager = GetComponent<MusicManager>();

            if (easing == null)
            {
                easing = new Easing(Easings.Linear);
            }

            Delay = delay;

            // Only a positive delay sets IsWaiting; zero or a negative delay leaves it unchanged.
            if (delay > 0)
            {
                IsWaiting = true;
            }

            DoneCallbackFunction = onDone;
            EasingFunction = easing;
            Duration = duration;

            StartVolume = MusicManager.Players[MusicManager.CurrentPlayer].volume;
            DestinationVolume = destination;
            DiffVolume = DestinationVolume - StartVolume;

            CurrentTime = 0f;
            IsActive = true;
        }

        protected override void UpdateState()
        {
            // Using the example above, Multiplier 0.5 gives each player 0.2 + 0.6 * 0.5 = 0.5.
            for (_tempI = 0; _tempI < MusicManager.Players.Length; _tempI++)
            {
                MusicManager.Players[_tempI].volume = StartVolume + DiffVolume * Multiplier;
            }
        }

        protected override void FinalState()
        {
            for (_tempI = 0; _tempI < MusicManager.Players.Length; _tempI++)
            {
                MusicManager.Players[_tempI].volume = DestinationVolume;
            }
        }

    }
}
