/// <summary>
/// One team's name, colour and scores; GamePlay resets the scores.
/// </summary>
[System.Serializable]
public class Team
{
    public string teamName;
    public TeamColor teamColor;
    public int totalScore;
    public int currentTurnScore;
}
