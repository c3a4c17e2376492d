/*
 * Lists the match-3 notification kinds; as plain enum constants they take the values zero upward,
 * in the order listed.
 */
namespace Match3
{
    public enum M3GameNotifications
    {
        item_drop,
        m3,
        m4,
        m5,
        m6,
        m7,
        lightning,
        pike_start,
        pike_hit,
        mask_swap,
        vase_destruction_fly,
        bats_appear01,
        bats_appear02,
        bats_appear03,
        gallery_chest,
        gallery_chest_m3,
        gallery_chest_open,
        gallery_chest_puzzle
    }
}
