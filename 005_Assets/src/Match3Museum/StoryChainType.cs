namespace Match3Museum
{
    /// <summary>
    /// Unknown is 0. Saves and flowchart data store the number, so add new chains at the end.
    /// </summary>
    public enum StoryChainType
    {
        Unknown = 0,
        Main,
        Random,
        ValentineEvent,
        HalloweenEvent,
        Valentine2019Event,
        JurassicHallEvent,
        CelebrationSpecial_museum_egypt_mural_restoration,
        CelebrationSpecial_museum_egypt_cat_restoration,
        CelebrationSpecial_museum_egypt_nefertiti_restoration,
        CelebrationSpecial_museum_egypt_anubis_restoration,
        CelebrationSpecial_museum_egypt_sarcophagus_restoration,
        CelebrationSpecial_museum_egypt_sphinx_restoration,
        CelebrationSpecial_museum_egypt_showcase_ankh_restoration,
        CelebrationSpecial_museum_egypt_vessels_restoration,
        CelebrationSpecial_museum_lobby_couch_restoration,
        CelebrationSpecial_museum_lobby_thinker_restoration
    }
}
