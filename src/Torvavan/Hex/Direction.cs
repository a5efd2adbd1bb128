/*
 * Six hex neighbour directions named by clock positions, clockwise from twelve.
 */
namespace Torvavan.Hex {

	public enum Direction {
		Clock12,
		Clock2,
		Clock4,
		Clock6,
		Clock8,
		Clock10
	}

}
