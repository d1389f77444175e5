/// <summary>
/// Holds identifier strings for nine achievements and five leaderboards as compile-time constants,
/// each equal to its own name, so callers use these names instead of literals. Because they are
/// const, their values are copied into calling code when it is compiled, so changing one needs a
/// rebuild of every assembly that uses it.
/// </summary>
public class GlobalEnum
{ 
    public const string achievement_dive_starter = "achievement_dive_starter" ;     // ID
    public const string achievement_good_start = "achievement_good_start" ;
    public const string achievement_dive_expert = "achievement_dive_expert" ;
    public const string achievement_dive_star = "achievement_dive_star" ;
    public const string achievement_i_love_diving = "achievement_i_love_diving" ;
    public const string achievement_record_holder = "achievement_record_holder" ;
    public const string achievement_dive_god = "achievement_dive_god" ;
    public const string achievement_undefeatable = "achievement_undefeatable" ;
    public const string achievement_top_play = "achievement_top_play" ;
    public const string leaderboard_the_highest_dive = "leaderboard_the_highest_dive" ;       // ID
    public const string leaderboard_most_failed_dive = "leaderboard_most_failed_dive" ;
    public const string leaderboard_most_gems_collected = "leaderboard_most_gems_collected" ;
    public const string leaderboard_most_dive_completed = "leaderboard_most_dive_completed" ;
    public const string leaderboard_tatal_diving_distance = "leaderboard_tatal_diving_distance" ;
}
