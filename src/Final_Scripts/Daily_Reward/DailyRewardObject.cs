/// <summary>
/// Immutable bundle for one day's reward: the coin amount, the counts of three consumables, and the
/// streak index it was built from.
/// </summary>
public class DailyRewardObject
{
    public int Coins { get; private set; }
    public int C1 { get; private set; }
    public int C2 { get; private set; }
    public int C3 { get; private set; }

    public int Index { get; private set; }
    public DailyRewardObject(int coins, int c1, int c2, int c3, int index)
    {
        Coins = coins;
        C1 = c1;
        C2 = c2;
        C3 = c3;
        Index = index;
    }
}
