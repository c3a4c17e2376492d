namespace Match3
{
    /// <summary>
    /// undefined is 0, the value of an empty slot and of a missing saved entry. Replays store the
    /// number, so add new kinds at the end.
    /// </summary>
    public enum ItemType
    {
        undefined = 0,
        unknown,
        unavailable,
        item_01,
        item_02,
        item_03,
        item_04,
        item_05,
        bomb_01,
        bomb_02,
        bomb_03,
        bomb_04,
        lightning,
        weight,
        torch,
        torch_colored,
        treasury_big,
        dino,
        heart,
        snowflakes,
        m3_bat,
        m3_lamp_fade,
        m3_cat_01,
        m3_cat_02,
        m3_cat_03,
        m3_cat_04,
        m3_cat_05,
        m3_cat_invul_01,
        m3_cat_invul_02,
        m3_cat_invul_03,
        m3_cat_invul_04,
        m3_cat_invul_05,
        border_top,
        border_left,
        border_right,
        border_bottom
    }
}
