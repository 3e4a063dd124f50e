/// <summary>
/// Gives four options, from removing ads to unlocking the complete game, fixed integer codes 0 to
/// 3.
/// </summary>
public enum IAPIDs
{
    remove_ads = 0,
    unlock_all_vehicles = 1,
    unlock_all_levels = 2,
    unlock_complete_game = 3,
}
