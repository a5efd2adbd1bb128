/*
 * Turns a transform about the z axis, either by a relative angle (PlayBy) or to an absolute angle
 * (Play), through the easing animator base. Both entry points derive the current z angle from the
 * rotation quaternion as a value from 0 to 360. They then store the start, destination and
 * difference. UpdateState rebuilds the rotation from the start plus the difference times the
 * inherited Multiplier, and FinalState sets the destination angle.
 */
using UnityEngine;

namespace Torvavan.Animators
{
    public class RotationAnimator2D : AbstractEasingAnimator
    {
        public float StartAngle;
        public float DestinationAngle;
        public float DiffAngle;

        public void PlayBy(float duration, float diffAngle)
        {
            PlayBy(duration, diffAngle, null, 0f, null);
        }

        public void PlayBy(float duration, float diffAngle, Easing easing)
        {
            PlayBy(duration, diffAngle, easing, 0f, null);
        }

        public void PlayBy(float duration, float diffAngle, DoneCallback onDone)
        {
            PlayBy(duration, diffAngle, null, 0f, onDone);
        }

        public void PlayBy(float duration, float diffAngle, float delay)
        {
            PlayBy(duration, diffAngle, null, delay, null);
        }

        public void PlayBy(float duration, float diffAngle, Easing easing, DoneCallback onDone)
        {
            PlayBy(duration, diffAngle, easing, 0f, onDone);
        }

        public void PlayBy(float duration, float diffAngle, Easing easing, float delay)
        {
            PlayBy(duration, diffAngle, easing, delay, null);
        }

        public void PlayBy(float duration, float diffAngle, float delay, DoneCallback onDone)
        {
            PlayBy(duration, diffAngle, null, delay, onDone);
        }

        /// <summary>
        /// DestinationAngle is the start plus the offset and may go past 360. Example: start 270
        /// with diffAngle 180 gives destination 450, which is the same orientation as 90.
        /// </summary>
        public void PlayBy(float duration, float diffAngle, Easing easing, float delay, DoneCallback onDone)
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

            // Quaternion.Angle from the identity gives only 0 to 180 degrees, so on its own it
            // cannot tell the direction of the turn; the rotation is treated as a pure turn about
            // z.
            StartAngle = Quaternion.Angle(new Quaternion(0, 0, 0, 1), transform.rotation);

            bool isZMinus = transform.rotation.z < 0;
            bool isWMinus = transform.rotation.w < 0;

            // For a z turn of θ, z = sin(θ/2) and w = cos(θ/2), so differing signs mean a negative
            // turn, which is mapped to 360 minus the angle. Example: a -90 turn has z ≈ -0.707 and
            // w ≈ 0.707, and Angle gives 90, so StartAngle becomes 270.
            if (isWMinus != isZMinus)
            {
                StartAngle = 360 - StartAngle;
            }

            DestinationAngle = StartAngle + diffAngle;

            DiffAngle = diffAngle;

            CurrentTime = 0f;
            IsActive = true;
        }

        public void Play(float duration, float destinationAngle)
        {
            Play(duration, destinationAngle, null, 0f, null);
        }

        public void Play(float duration, float destinationAngle, Easing easing)
        {
            Play(duration, destinationAngle, easing, 0f, null);
        }

        public void Play(float duration, float destinationAngle, DoneCallback onDone)
        {
            Play(duration, destinationAngle, null, 0f, onDone);
        }

        public void Play(float duration, float destinationAngle, float delay)
        {
            Play(duration, destinationAngle, null, delay, null);
        }

        public void Play(float duration, float destinationAngle, Easing easing, DoneCallback onDone)
        {
            Play(duration, destinationAngle, easing, 0f, onDone);
        }

        public void Play(float duration, float destinationAngle, Easing easing, float delay)
        {
            Play(duration, destinationAngle, easing, delay, null);
        }

        public void Play(float duration, float destinationAngle, float delay, DoneCallback onDone)
        {
            Play(duration, destinationAngle, null, delay, onDone);
        }

        /// <summary>
        /// The difference is plain subtraction with no wrapping. Example: start 270 and destination
        /// 0 give DiffAngle -270, so the turn runs back through 180 and 90 instead of forward by
        /// 90.
        /// </summary>
        public void Play(float duration, float destinationAngle, Easing easing, float delay, DoneCallback onDone)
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

            StartAngle = Quaternion.Angle(new Quaternion(0, 0, 0, 1), transform.rotation);

            bool isZMinus = transform.rotation.z < 0;
            bool isWMinus = transform.rotation.w < 0;

            if (isWMinus != isZMinus)
            {
                StartAngle = 360 - StartAngle;
            }

            DestinationAngle = destinationAngle;

            DiffAngle = DestinationAngle - StartAngle;

            CurrentTime = 0f;
            IsActive = true;
        }

        protected override void UpdateState()
        {
            // AngleAxis about z builds a whole new rotation, so any x or y tilt the transform had
            // is replaced.
            transform.rotation = Quaternion.AngleAxis(StartAngle + DiffAngle * Multiplier, new Vector3(0, 0, 1));
        }

        protected override void FinalState()
        {
            // DestinationAngle may be above 360 or negative; AngleAxis takes it as given.
            transform.rotation = Quaternion.AngleAxis(DestinationAngle, new Vector3(0, 0, 1));
        }

    }
}
