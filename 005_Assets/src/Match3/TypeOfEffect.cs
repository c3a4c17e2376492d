/*
 * Names of visual effects, covering item destruction, lightning, the Kill and Boom families, and
 * the break and destroy stages of borders per side.
 */
namespace Match3
{
    /// <summary>
    /// Undefined is 0, no effect. The pool finds each effect's prefab by the member name.
    /// </summary>
    public enum TypeOfEffect
    {
        /// <summary>
        /// A new SlotDamageData's damageEffect starts at the type's default, so it reads as
        /// Undefined until it is set.
        /// </summary>
        Undefined = 0,
        ItemDestroy,
        TrashBurn,
        Shovel,
        LightningHit,
        Lightning_effect,
        /// <summary>
        /// Kill_3 to Kill_6 each have a _horizontal counterpart further down.
        /// </summary>
        Kill_3,
        Kill_4,
        Kill_5,
        Kill_6,
        Kill_3_horizontal,
        Kill_4_horizontal,
        Kill_5_horizontal,
        Kill_6_horizontal,
        SmallBoom,
        Boom,
        BigBoom,
        BigBadaBoom,
        SmallBoom_bats,
        Boom_bats,
        BigBoom_bats,
        BigBadaBoom_bats,
        /// <summary>
        /// Each border side has three stages in order: break, break2 and destroy.
        /// </summary>
        durable_border_top_break,
        durable_border_left_break,
        durable_border_right_break,
        durable_border_bottom_break,
        durable_border_top_break2,
        durable_border_left_break2,
        durable_border_right_break2,
        durable_border_bottom_break2,
        durable_border_top_destroy,
        durable_border_left_destroy,
        durable_border_right_destroy,
        durable_border_bottom_destroy
    }
}
