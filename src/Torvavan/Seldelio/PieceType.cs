/*
 * Mixed colours are OR-combinations of the three primaries; the _Axis bit marks axis variants.
 */
using System;

namespace Torvavan.Seldelio {

	[Flags]
	public enum PieceType {
		_None = 0,
		Red = 1,
		Yellow = 2,
		Blue = 4,
		Orange = Red | Yellow,
		Purple = Red | Blue,
		Green = Yellow | Blue,
		Brown = Red | Yellow | Blue,
		_Axis = 8,
		RedAxis = _Axis | Red,
		YellowAxis = _Axis | Yellow,
		BlueAxis = _Axis | Blue
	}

}
