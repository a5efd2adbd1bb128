/*
 * Pairs a Piece with a Speed (0.3 unless given) and a CounterClockwise flag (false unless given).
 * All three are set by the constructor and can be changed through their setters.
 */
namespace Torvavan.Seldelio.Models
{
    public class ClickBufferItem
    {
        public ClickBufferItem(Piece piece, bool counterClockwise = false, float speed = 0.3f)
        {
            this.Piece = piece;
            this.Speed = speed;
            this.CounterClockwise = counterClockwise;
        }

        public Piece Piece { get; set; }
        public float Speed { get; set; }
        public bool CounterClockwise { get; set; }
    }
}
