/*
 * Declares the shared value sets of the match-three code: states, move outcomes, level sources,
 * game and receiver kinds, sorting and mode choices, eight outline directions, override flags, tag
 * names and item placement reasons. Every enum here keeps zero for its undefined or unknown
 * member, so a default-initialised value reads as not set.
 */
namespace Match3
{
    public enum State
    {
        undefined = 0,
        Created = 1
    }
    
    public enum MoveResult
    {
        Undefined = 0,
        /// <summary>
        /// Fail, Success and Transparency take the implicit values 1, 2 and 3.
        /// </summary>
        Fail,
        Success,
        Transparency
    }
    
    public enum LevelSource
    {
        Undefined = 0,
        test_level_01,
        test_level_02,
        test_level_03,
        test_level_04,
        gd_level_0000,
        gd_level_0001,
        gd_level_0002,
        gd_level_0003,
        gd_level_0004,
        gd_level_0005,
        gd_level_0006,
        /// <summary>
        /// Number follows the eleven levels, so its implicit value is 12, one past gd_level_0006 at
        /// 11.
        /// </summary>
        Number
    }
    
    public enum Match3Type
    {
        Undefined = 0,
        Time = 1,
        NumberOfMovements = 2
    }
    
    public enum ReceiverType
    {
        Undefined = 0,
        Receiver,
        Transmitter
    }
    
    public enum Sorting
    {
        Undefined = 0,
        Destroy = 1,
        Move = 2
    }
    
    public enum Match3Mode
    {
        Undefined = 0,
        CollectItems = 1,
        MoveItem = 2,
        Simple = 3
    }
    
    public enum Outline
    { 
        Undefined = 0,
        left = 1,
        left_top = 2,
        top = 3,
        right_top = 4,
        right = 5,
        right_bottom = 6,
        bottom = 7,
        left_bottom = 8,
        /// <summary>
        /// Count takes the value 9, one past the eight directions that run clockwise from left (1)
        /// to left_bottom (8).
        /// </summary>
        Count
    }

    /// <summary>
    /// Marked as flags, so values combine bitwise; isfixed is the single bit 1, and undefined (0)
    /// means no flag is set.
    /// </summary>
    [System.Flags]
    public enum OverrideFlags
    {
        undefined = 0,
        isfixed = 1
    }
    
    public enum TagNames
    {
        Undefined = 0,
        Params,
        ParamsRestart,
        Timer,
        Guid,
        BundleName,
        Tutorial,
        Carousel,
        Background,
        AdManager,
        CurrencyBinding,
        EventId,
        EventReminder,
        InteractiveRestoration,
        InteractiveName,
        StoryChain
    }

    /// <summary>
    /// причины появления и исчезновения фишек
    /// </summary>
    public enum ItemPlacingReasons
    {
        Unknown = 0,
        CreatedFromLevelConfig = 1,
        CreatedWhilePlaying = 2,
        SelectedFromInventory = 3,
        BoughtAfterLose = 4,
        CreatedFromCheatMenu = 5,
        CreatedAfterWin = 6,
        MoveExisting = 7
    }
}
