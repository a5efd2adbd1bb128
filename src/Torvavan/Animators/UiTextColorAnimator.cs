/*
 * Tweens the colour of a UI Text on the same object to a target through the easing animator base.
 * Play looks up the Text and records the start, destination and difference. UpdateState adds the
 * difference times the inherited Multiplier to each channel, and FinalState writes the target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torvavan.Animators
{
    public class UiTextColorAnimator : AbstractEasingAnimator
    {
        public Text Text;
        public Color StartColor = Color.white;
        public Color DestinationColor = Color.white;
        public Color DiffColor = Color.white;
        public Color TempAdder = Color.white;

        public void Play(float duration, Color destination)
        {
            Play(duration, destination, null, 0f, null);
        }

        public void Play(float duration, Color destination, Easing easing)
        {
            Play(duration, destination, easing, 0f, null);
        }

        public void Play(float duration, Color destination, DoneCallback onDone)
        {
            Play(duration, destination, null, 0f, onDone);
        }

        public void Play(float duration, Color destination, float delay)
        {
            Play(duration, destination, null, delay, null);
        }

        public void Play(float duration, Color destination, Easing easing, float delay)
        {
            Play(duration, destination, easing, delay, null);
        }

        public void Play(float duration, Color destination, Easing easing, DoneCallback onDone)
        {
            Play(duration, destination, easing, 0f, onDone);
        }

        public void Play(float duration, Color destination, float delay, DoneCallback onDone)
        {
            Play(duration, destination, null, delay, onDone);
        }

        public void Play(float duration, Color destination, Easing easing, float delay, DoneCallback onDone)
        {
            // Fetched on every call, so this replaces any Text assigned beforehand, and
            // UpdateState needs a prior Play.
            Text = GetComponent<Text>();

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

            StartColor = Text.color;
            DestinationColor = destination;
            // The per-channel difference may be negative. Example: black (0,0,0,1) to red
            // (1,0,0,1) gives (1,0,0,0), so Multiplier 0.5 shows (0.5,0,0,1).
            DiffColor = DestinationColor - StartColor;

            CurrentTime = 0f;
            IsActive = true;
        }

        protected override void UpdateState()
        {
            TempAdder.r = DiffColor.r * Multiplier;
            TempAdder.g = DiffColor.g * Multiplier;
            TempAdder.b = DiffColor.b * Multiplier;
            TempAdder.a = DiffColor.a * Multiplier;

            Text.color = StartColor + TempAdder;
        }

        protected override void FinalState()
        {
            Text.color = DestinationColor;
        }

    }
}
