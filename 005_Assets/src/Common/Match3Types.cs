/*
 * Path pass strategies and [Flags] tile values, where empty is 0 and wall is bit 0.
 */
using System;

namespace Common
{
    public enum TypeOfPassStrategy
    {
        invalid = 0,
        square_direction_8 = 1,
        square_direction_4 = 2,
        match3 = 3,
    };

    [Flags]
    public enum TypeOfTile
    {
        empty = 0,
        wall = 1 << 0,

        count = 8,
    };
}
