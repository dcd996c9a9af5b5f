/// <summary>
/// Base for temporary-boost curses, with text and unlock wave set in the inspector.
/// </summary>
public abstract class TemporaryBoostCurse : Curse
{
    public int requiredWaveNumber;
    public string curseText;

    public override string CurseText { get { return curseText; } }
    public override int RequiredWaveNumber { get { return requiredWaveNumber; } }
}
