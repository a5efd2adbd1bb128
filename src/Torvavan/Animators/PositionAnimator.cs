/*
 * Tweens a transform's position in world or local space, or plays an Effect that moves toward a
 * peak and ends where it began. Each Play, PlayLocal or Effect call stores the start, destination
 * and difference along with the timing fields on the easing base. IsLocalMode decides whether
 * UpdateState and FinalState write position or localPosition. UpdateState adds the difference
 * times the inherited Multiplier to the start, and FinalState writes DestinationPos exactly.
 */
using UnityEngine;

namespace Torvavan.Animators
{
    public class PositionAnimator : AbstractEasingAnimator
    {
        public Vector3 StartPos = Vector3.zero;
        public Vector3 DestinationPos = Vector3.zero;
        public Vector3 DiffPos = Vector3.zero;
        /// <summary>
        /// Scratch vector that UpdateState rebuilds component by component on every step.
        /// </summary>
        public Vector3 TempAdder = Vector3.zero;
        /// <summary>
        /// Set by the most recent Play, PlayLocal or Effect call; when true, both state methods
        /// write localPosition.
        /// </summary>
        public bool IsLocalMode;

        public void Play(float duration, Vector3 destination)
        {
            Play(duration, destination, null, 0f, null);
        }

        public void Play(float duration, Vector3 destination, Easing easing)
        {
            Play(duration, destination, easing, 0f, null);
        }

        public void Play(float duration, Vector3 destination, DoneCallback onDone)
        {
            Play(duration, destination, null, 0f, onDone);
        }

        public void Play(float duration, Vector3 destination, float delay)
        {
            Play(duration, destination, null, delay, null);
        }

        public void Play(float duration, Vector3 destination, Easing easing, float delay)
        {
            Play(duration, destination, easing, delay, null);
        }

        public void Play(float duration, Vector3 destination, Easing easing, DoneCallback onDone)
        {
            Play(duration, destination, easing, 0f, onDone);
        }

        public void Play(float duration, Vector3 destination, float delay, DoneCallback onDone)
        {
            Play(duration, destination, null, delay, onDone);
        }

        /// <summary>
        /// World-space form: the start is read from transform.position and IsLocalMode is cleared.
        /// Example: start (0,0,0) and destination (4,2,0) give DiffPos (4,2,0), so Multiplier 0.25
        /// places the object at (1,0.5,0).
        /// </summary>
        public void Play(float duration, Vector3 destination, Easing easing, float delay, DoneCallback onDone)
        {
            if (easing == null)
            {
                easing = new Easing(Easings.Linear);
            }

            Delay = delay;

            // Only a positive delay sets IsWaiting.
            if (delay > 0)
            {
                IsWaiting = true;
            }

            DoneCallbackFunction = onDone;
            EasingFunction = easing;
            Duration = duration;

            StartPos = transform.position;
            DestinationPos = destination;
            DiffPos = DestinationPos - StartPos;

            CurrentTime = 0f;
            IsActive = true;
            IsLocalMode = false;
        }

        /// <summary>
        /// Each PlayLocal overload forwards to the five-argument form with null easing, zero delay
        /// or no callback.
        /// </summary>
        public void PlayLocal(float duration, Vector3 destination)
        {
            PlayLocal(duration, destination, null, 0f, null);
        }

        public void PlayLocal(float duration, Vector3 destination, Easing easing)
        {
            PlayLocal(duration, destination, easing, 0f, null);
        }

        public void PlayLocal(float duration, Vector3 destination, DoneCallback onDone)
        {
            PlayLocal(duration, destination, null, 0f, onDone);
        }

        public void PlayLocal(float duration, Vector3 destination, float delay)
        {
            PlayLocal(duration, destination, null, delay, null);
        }

        public void PlayLocal(float duration, Vector3 destination, Easing easing, float delay)
        {
            PlayLocal(duration, destination, easing, delay, null);
        }

        public void PlayLocal(float duration, Vector3 destination, Easing easing, DoneCallback onDone)
        {
            PlayLocal(duration, destination, easing, 0f, onDone);
        }

        public void PlayLocal(float duration, Vector3 destination, float delay, DoneCallback onDone)
        {
            PlayLocal(duration, destination, null, delay, onDone);
        }

        /// <summary>
        /// Reuses Play to set the easing, delay, callback and timing, then overwrites the
        /// world-space start with localPosition. IsLocalMode has to be set after Play, because Play
        /// clears it.
        /// </summary>
        public void PlayLocal(float duration, Vector3 destination, Easing easing, float delay, DoneCallback onDone)
        {
            Play(duration, destination, easing, delay, onDone);
            StartPos = transform.localPosition;
            DestinationPos = destination;
            DiffPos = DestinationPos - StartPos;
            IsLocalMode = true;
        }

        public void Effect(float duration, Vector3 topDest)
        {
            Effect(duration, topDest, null, null, 0f);
        }

        public void Effect(float duration, Vector3 topDest, Easing easing)
        {
            Effect(duration, topDest, easing, null, 0f);
        }

        public void Effect(float duration, Vector3 topDest, Easing easing, float delay)
        {
            Effect(duration, topDest, easing, null, delay);
        }

        public void Effect(float duration, Vector3 topDest, Easing easing, DoneCallback onDone)
        {
            Effect(duration, topDest, easing, onDone, 0f);
        }

        /// <summary>
        /// Unlike Play, DestinationPos stays at the start and only DiffPos points at topDest.
        /// UpdateState therefore moves toward topDest as Multiplier grows, and FinalState snaps
        /// back to the starting local position. Example: start (1,1,0) and topDest (1,3,0) place
        /// the object at (1,3,0) at Multiplier 1, and it ends at (1,1,0). In this overload the
        /// callback comes before the delay, and it always works in local space.
        /// </summary>
        public void Effect(float duration, Vector3 topDest, Easing easing, DoneCallback onDone, float delay)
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

            StartPos = transform.localPosition;
            DestinationPos = StartPos;
            DiffPos = topDest - StartPos;

            CurrentTime = 0f;
            IsActive = true;
            IsLocalMode = true;
        }

        protected override void UpdateState()
        {
            TempAdder.x = DiffPos.x * Multiplier;
            TempAdder.y = DiffPos.y * Multiplier;
            TempAdder.z = DiffPos.z * Multiplier;

            // Writes the same space the start was read from, so the offset is applied to matching
            // coordinates.
            if (IsLocalMode)
            {
                transform.localPosition = StartPos + TempAdder;
            }
            else
            {
                transform.position = StartPos + TempAdder;
            }
        }

        protected override void FinalState()
        {
            // After an Effect, DestinationPos equals the start, so this returns the object to
            // where it began.
            if (IsLocalMode)
            {
                transform.localPosition = DestinationPos;
            }
            else
            {
                transform.position = DestinationPos;
            }
        }

    }
}
