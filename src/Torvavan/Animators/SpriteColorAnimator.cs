/*
 * Tweens a SpriteRenderer's colour from its current value to a target through the easing animator
 * base, and finds the renderer only when it is first needed. Play records the start, destination
 * and their difference. UpdateState adds the difference times the inherited Multiplier channel by
 * channel, and FinalState sets the target.
 */
using UnityEngine;

namespace Torvavan.Animators
{
    public class SpriteColorAnimator : AbstractEasingAnimator
    {
        public SpriteRenderer _renderer;
        public Color StartColor = Color.white;
        public Color DestinationColor = Color.white;
        public Color DiffColor = Color.white;
        public Color TempAdder = Color.white;

        /// <summary>
        /// Looks the renderer up on first use and caches it. Unity's null check also triggers a new
        /// lookup after the cached component is destroyed. The explicit cast throws if the object's
        /// Renderer is some other kind, such as a MeshRenderer.
        /// </summary>
        public SpriteRenderer Renderer
        { 
            get
            {
                if (_renderer == null)
                {
                    _renderer = (SpriteRenderer)GetComponent<Renderer>();
                }

                return _renderer;
            }
        }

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

        /// <summary>
        /// Every shorter overload forwards here with null easing, zero delay or no callback; only a
        /// positive delay sets IsWaiting.
        /// </summary>
        public void Play(float duration, Color destination, Easing easing, float delay, DoneCallback onDone)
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

            StartColor = Renderer.color;
            DestinationColor = destination;
            // Colour subtraction works per channel and can go negative. Example: white (1,1,1,1)
            // to clear white (1,1,1,0) gives DiffColor (0,0,0,-1), so Multiplier 0.25 leaves alpha
            // at 0.75.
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

            Renderer.color = StartColor + TempAdder;
        }

        protected override void FinalState()
        {
            Renderer.color = DestinationColor;
        }

    }
}
