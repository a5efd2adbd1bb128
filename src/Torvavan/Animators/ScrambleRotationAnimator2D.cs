/*
 * Rotates a board piece about z like the plain 2D rotation animator, while a shadow object follows
 * it. Each Play or PlayBy call looks up the shadow through Seldelio.Get.GM() and the Piece on this
 * object. It then derives the current z angle from the quaternion and stores the start,
 * destination and difference. UpdateState sets the piece's rotation, copies it onto the shadow,
 * and places the shadow below the piece by a gap that shrinks as the inherited Multiplier rises.
 * FinalState puts both at the destination, with the shadow at the piece's x and y.
 */
using UnityEngine;

namespace Torvavan.Animators
{
    public class ScrambleRotationAnimator2D : AbstractEasingAnimator
    {
        public float StartAngle;
        public float DestinationAngle;
        public float DiffAngle;
        public AxisShadow Shadow;
        /// <summary>
        /// Supplies BoardScale, which sets the size of the shadow's vertical gap.
        /// </summary>
        public Piece Piece;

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
        /// Shadow and Piece are fetched on every call, so UpdateState and FinalState need a prior
        /// Play or PlayBy. Example: start 90 with diffAngle -90 gives DestinationAngle 0 and
        /// DiffAngle -90.
        /// </summary>
        public void PlayBy(float duration, float diffAngle, Easing easing, float delay, DoneCallback onDone)
        {
            Shadow = Seldelio.Get.GM().Shadow;
            Piece = GetComponent<Piece>();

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

            // Quaternion.Angle gives only 0 to 180, so when z and w differ in sign the turn is
            // negative and is mapped to 360 minus the angle; a -90 turn reads as 270.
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
        /// For an absolute target, DiffAngle is the destination minus the start with no wrapping.
        /// Example: from 350 to 10 the piece turns back by -340 instead of forward by 20.
        /// </summary>
        public void Play(float duration, float destinationAngle, Easing easing, float delay, DoneCallback onDone)
        {
            Shadow = Seldelio.Get.GM().Shadow;
            Piece = GetComponent<Piece>();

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
            transform.rotation = Quaternion.AngleAxis(StartAngle + DiffAngle * Multiplier, new Vector3(0, 0, 1));
            Shadow.transform.rotation = transform.rotation;
            // The shadow keeps its own z and sits (3 - 3 * Multiplier) * BoardScale below the
            // piece. Example: with BoardScale 0.5, the gap is 1.5 at Multiplier 0, 0.75 at 0.5,
            // and none at 1.
            Shadow.transform.position = new Vector3(transform.position.x, transform.position.y - ((3 - 3 * Multiplier) * Piece.BoardScale), Shadow.transform.position.z);
        }

        protected override void FinalState()
        {
            transform.rotation = Quaternion.AngleAxis(DestinationAngle, new Vector3(0, 0, 1));
            Shadow.transform.rotation = transform.rotation;
            // The gap is zero here, which matches UpdateState at Multiplier 1.
            Shadow.transform.position = new Vector3(transform.position.x, transform.position.y, Shadow.transform.position.z);
        }

    }
}
