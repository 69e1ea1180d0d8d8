using System.Collections.Generic;

/// <summary>
/// The server's leaderboards: times in seconds as strings, and the player's 1-based places, -1 when
/// not on a board.
/// </summary>
public class RankList
{
    public List<string> list1;
    public List<string> list2;
    public List<string> listNinjia;
    public int order1;
    public int order2;
    public int orderNinjia;
    public string timeNinjia;
}
