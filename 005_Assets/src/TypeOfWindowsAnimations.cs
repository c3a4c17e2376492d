/// <summary>
/// Window animation identifiers, numbered from 1 in declared order after Undefined 0.
/// </summary>
public enum TypeOfWindowsAnimations
{
    Undefined=0,

    do_m3_finish_wnd,

    do_m3_start_wnd,

    do_objective_btn_idle,

    do_m3_start_idle,

    do_objective_wnd_close,

    do_open_settings,

    do_close_settings,

    do_open_stars_window,

    do_close_stars_window,
}
