/*
 * Star flags combine by bitwise OR; Zen, Quick and Smart alias the three bits.
 */
using System;

namespace Torvavan.Seldelio.Models {

	[Flags]
	public enum Stars {
		None = 0,
		First = 1 << 0,
		Second = 1 << 1,
		Third = 1 << 2,
		All = First | Second | Third,

		Zen = First,
		Quick = Second,
		Smart = Third
	}

}
