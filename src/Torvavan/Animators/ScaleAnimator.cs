/*
 * Tweens a transform's localScale to a target, or plays an Effect that heads toward a peak scale
 * and settles back on the starting scale, through the easing animator base. Both entry points
 * store the start, destination and difference along with the timing fields. UpdateState writes the
 * start plus the difference times the inherited Multiplier, and FinalState writes the destination.
 */
using UnityEngine;

namespace Torvavan.Animators
{
    public class ScaleAnimator : AbstractEasingAnimator
    {
        public Vector3 StartScale = Vector3.zero;
        public Vector3 DestinationScale = Vector3.zero;
        public Vector3 DiffScale = Vector3.zero;
        /// <summary>
        /// Scratch vector that UpdateState rebuilds component by component on every step.
        /// </summary>
        public Vector3 TempAdder = Vector3.zero;

        public void Play(float duration, Vector3 destinationScale)
        {
            Play(duration, destinationScale, null, 0f, null);
        }

        public void Play(float duration, Vector3 destinationScale, DoneCallback onDone)
        {
            Play(duration, destinationScale, null, 0f, onDone);
        }

        public void Play(float duration, Vector3 destinationScale, float delay)
        {
            Play(duration, destinationScale, null, delay, null);
        }

        public void Play(float duration, Vector3 destinationScale, Easing easing)
        {
            Play(duration, destinationScale, easing, 0f, null);
        }

        public void Play(float duration, Vector3 destinationScale, Easing easing, DoneCallback onDone)
        {
            Play(duration, destinationScale, easing, 0f, onDone);
        }

        public void Play(float duration, Vector3 destinationScale, Easing easing, float delay)
        {
            Play(duration, destinationScale, easing, delay, null);
        }

        /// <summary>
        /// Every shorter overload forwards here. Example: localScale (1,1,1) to (2,2,1) gives
        /// DiffScale (1,1,0), so Multiplier 0.5 yields (1.5,1.5,1). Only a positive delay sets
        /// IsWaiting.
        /// </summary>
        public void Play(float duration, Vector3 destinationScale, Easing easing, float delay, DoneCallback onDone)
        {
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

            StartScale = transform.localScale;
            DestinationScale = destinationScale;
            DiffScale = DestinationScale - StartScale;

            CurrentTime = 0f;
            IsActive = true;
        }

        public void Effect(float duration, Vector3 topScale)
        {
            Effect(duration, topScale, null, null, 0f);
        }

        public void Effect(float duration, Vector3 topScale, Easing easing)
        {
            Effect(duration, topScale, easing, null, 0f);
        }

        public void Effect(float duration, Vector3 topScale, Easing easing, float delay)
        {
            Effect(duration, topScale, easing, null, delay);
        }

        public void Effect(float duration, Vector3 topScale, Easing easing, DoneCallback onDone)
        {
            Effect(duration, topScale, easing, onDone, 0f);
        }

        /// <summary>
        /// DestinationScale stays at the start and only DiffScale aims at topScale, so the object
        /// grows toward topScale as Multiplier rises and FinalState puts it back at the start.
        /// Example: start (1,1,1) and topScale (1.2,1.2,1) give (1.1,1.1,1) at Multiplier 0.5. In
        /// this overload the callback comes before the delay.
        /// </summary>
        public void Effect(float duration, Vector3 topScale, Easing easing, DoneCallback onDone, float delay)
        {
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

            StartScale = transform.localScale;
            DestinationScale = StartScale;
            DiffScale = topScale - StartScale;

            CurrentTime = 0f;
            IsActive = true;
        }

        protected override void UpdateState()
        {
            TempAdder.x = DiffScale.x * Multiplier;
            TempAdder.y = DiffScale.y * Multiplier;
            TempAdder.z = DiffScale.z * Multiplier;

            // Scale is always written in local space; there is no world-space mode.
            transform.localScale = StartScale + TempAdder;
        }

        protected override void FinalState()
        {
            transform.localScale = DestinationScale;
        }

    }
}
