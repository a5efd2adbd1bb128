/*
 * Holds an animation target: a position, a speed, a Degrees value and an optional center that
 * stays null unless one is given.
 */
using UnityEngine;

namespace Torvavan.Seldelio.Models
{
    public class AnimateTo
    {
        public AnimateTo(Vector3 pos, float speed, float degrees, Vector3? center = null)
        {
            this.Pos = pos;
            this.Speed = speed;
            this.Degrees = degrees;
            this.Center = center;
        }

        public Vector3 Pos { get; set; }
        public float Speed { get; set; }
        public float Degrees { get; set; }
        public Vector3? Center { get; set; }
    }
}
