/*
 * Curse that adds a random number of extra enemies of one type to the wave manager's additional
 * wave.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AdditionalEnemiesCurse", menuName = "Curses/Additional Enemies")] 
public class AdditionalEnemiesCurse : Curse
{
    public string enemyType;
    public int minAmount;
    public int maxAmount;
    public int requiredWaveNumber;
    public string curseText;
    string _curseText;

    /// <summary>
    /// Shows the raw template before Activate runs, and after that the text with the rolled amount
    /// filled in.
    /// </summary>
    public override string CurseText { get { return _curseText == null ? curseText : _curseText; } }
    public override int RequiredWaveNumber { get { return requiredWaveNumber; } }

    public override void Activate()
    {
        // The roll is inclusive: minAmount 2 and maxAmount 4 give 2, 3 or 4, and that number
        // replaces "{:value}".
        int amount = Random.Range(minAmount, maxAmount + 1);
        _curseText = curseText.Replace("{:value}", amount.ToString());
        ReferenceManager.waveManager.AddToAdditionalWave(enemyType, amount);
    }
}
