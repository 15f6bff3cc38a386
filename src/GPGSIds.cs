/*
 * Keeps the achievement identifier strings as named constants, so code refers to each achievement
 * by a member name instead of repeating the literal.
 */
using ProBuilder2.Common;


public static class GPGSIds
{
	/// <summary>
	/// Because these are const, the compiler copies their values into every assembly that uses
	/// them, so changing a value means rebuilding those callers.
	/// </summary>
	public const string achievement_plowing_twice = "ACHIEVEMENT_ID_PLOWING_TWICE";
	public const string achievement_grow_sugarcane = "ACHIEVEMENT_ID_GROW_SUGARCANE";
	public const string achievement_eat_crops = "ACHIEVEMENT_ID_EAT_CROPS";
	public const string achievement_play_game = "ACHIEVEMENT_ID_PLAY_GAME";
	public const string achievement_watch_video = "ACHIEVEMENT_ID_WATCH_VIDEO";
	public const string achievement_fast_done = "ACHIEVEMENT_ID_FAST_DONE";
	public const string achievement_complete_training = "ACHIEVEMENT_ID_COMPLETE_TRAINING";
	public const string achievement_village_2 = "ACHIEVEMENT_ID_VILLAGE_2";
	public const string achievement_quick_harvester = "ACHIEVEMENT_ID_QUICK_HARVESTER";
	public const string achievement_eat_carrot = "ACHIEVEMENT_ID_EAT_CARROT";
	public const string achievement_game_over_5_times = "ACHIEVEMENT_ID_GAME_OVER_5_TIMES";
	public const string achievement_9_minutes = "ACHIEVEMENT_ID_9_MINUTES";
	public const string achievement_village_1 = "ACHIEVEMENT_ID_VILLAGE_1";
	public const string achievement_15_minutes = "ACHIEVEMENT_ID_15_MINUTES";
	public const string achievement_continue_1_time = "ACHIEVEMENT_ID_CONTINUE_1_TIME";
}
