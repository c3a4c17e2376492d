/*
 * Character-group flags with one bit per group, from 1 up to 256, so a single value can combine
 * groups; adults | kids is 1 + 8 = 9. Undefined is 0, and each member carries a DescriptionEx
 * text.
 */
using System;

[Flags]
public enum TypeOfGroupCharacter
{
    [DescriptionEx("не задан")]
    Undefined = 0,

    [DescriptionEx("Взрослые")]
    adults = 1,

    [DescriptionEx("Пожилые")]
    elderly = 1 << 1,

    [DescriptionEx("Подростки")]
    Teenagers = 1 << 2,

    [DescriptionEx("Дети")]
    kids = 1 << 3,

    [DescriptionEx("Кот")]
    cat = 1 << 4,

    [DescriptionEx("Мэр")]
    mayor = 1 << 5,

    [DescriptionEx("John")]
    john = 1 << 6,

    [DescriptionEx("Grace")]
    grace = 1 << 7,

    [DescriptionEx("Test")]
    test = 1 << 8
}
