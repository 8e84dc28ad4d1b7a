/// <summary>
/// One row of the worldwide leaderboard: the player's Facebook id, score and name.
/// </summary>
public struct Highscore
{
    public string fbid;
    public int score;
    public string username;

    public Highscore(string fbid, int score, string username)
    {
        this.fbid = fbid;
        this.score = score;
        this.username = username;
    }
}
