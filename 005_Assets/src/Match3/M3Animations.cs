/*
 * Lists the match-three animation ids with explicit, gapless values from 0 to 20, covering squash,
 * quest item, chain click, bomb spawn, explosion directions, help hints in four directions, glow
 * and exit moves.
 */
namespace Match3
{
    /// <summary>
    /// id анимаций связанных с механиками 3 в ряд - вставлять в Data/Animations.xml
    /// </summary>
    public enum M3Animations
    {
        Undefined = 0,
        do_squash = 1,
        do_quest_item = 2,
        do_chain_click = 3,
        do_bomb_spawn = 4,
        do_expl_up_right = 5,
        do_expl_right = 6,
        do_down_right = 7,
        do_expl_down = 8,
        do_expl_down_left = 9,
        do_expl_left = 10,
        do_expl_up_left = 11,
        do_expl_up = 12,
        do_squash_2 = 13,
        do_help_right = 14,
        do_help_left = 15,
        do_help_down = 16,
        do_help_up = 17,
        do_help_glow = 18,
        do_questitem_go_exit = 19,
        do_gnom_vert = 20
    }
}
