/*
 * Character directions as bit flags. There are four single-bit directions, and four diagonals made
 * by OR-ing two of them. Each named direction carries a Description attribute with display text.
 */
using System;
using System.ComponentModel;

namespace Common {
	[Flags]
	public enum CharacterDirection {
		Undefined = 0,
		[Description("Влево")]
		Left = 1 << 0,
		[Description("Вверх")]
		Top = 1 << 1,
		/// <summary>
		/// TopLeft = 1 | 2 = 3; in the same way TopRight is 6, BottomLeft is 9 and BottomRight is
		/// 12.
		/// </summary>
		[Description("Вверх-влево")]
		TopLeft = Left | Top,
		[Description("Вправо")]
		Right = 1 << 2,
		[Description("Вверх-вправо")]
		TopRight = Top | Right,
		[Description("Вниз")]
		Bottom = 1 << 3,
		[Description("Вниз-влево")]
		BottomLeft = Bottom | Left,
		[Description("Вниз-вправо")]
		BottomRight = Bottom | Right,
		/// <summary>
		/// count is 13, which as bits is Left | Right | Bottom (1 + 4 + 8), so bitwise flag tests
		/// read it as those three directions.
		/// </summary>
		count = 13,
	}
}
