/// <summary>
/// The answers given in one play of a round.
/// </summary>
public class RoundStatistics
{
    /// <summary>
    /// These two are set once in the constructor; afterwards only the answer counters change.
    /// </summary>
    private string questName;
    private int roundNumber;
    private int correct;
    private int incorrect;

    public RoundStatistics(string questName, int roundNumber)
    {
        this.questName = questName;
        this.roundNumber = roundNumber;
    }

    /// <summary>
    /// Each call increments exactly one counter, so the two totals add up to the number of calls.
    /// </summary>
    public void AddAnswer(bool right)
    {
        if (right)
            correct++;
        else
            incorrect++;
    }

    public int GetTotalCorrectAnswers() { return correct; }
    public int GetTotalIncorrectAnswers() { return incorrect; }
    public string GetQuestName() { return questName; }
    public int GetRoundNumber() { return roundNumber; }
}
