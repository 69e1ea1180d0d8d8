using System.Collections.Generic;

/// <summary>
/// Time spent on each game, one entry a game in the order of AchievementsLoad.allgamestart. The
/// list is filled when the bag wakes.
/// </summary>
public class GameTime
{
    public static List<GameTime> gametimelist = new List<GameTime>();

    public string name;
    public float duration;
    public int clicks;
    public bool gamestatus;
    public float temptime;
}
