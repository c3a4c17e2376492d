//анимации объектов сцены (не уровня)
public enum TypeOfSceneObjectAnimation
{
    /// <summary>
    /// Animations of scene objects, not of a match-3 level.
    /// </summary>
    Undefined = 0,

    do_upgrade_object,

    do_update_switch_object
}
