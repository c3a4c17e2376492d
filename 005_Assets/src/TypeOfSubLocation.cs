/// <summary>
/// Sub-location kinds: Undefined 0, then two test entries.
/// </summary>
public enum TypeOfSubLocation
{
    Undefined = 0,

    test_sub_1,

    test_sub_2
}
