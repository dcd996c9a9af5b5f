/*
 * Base ScriptableObject for curses: Activate applies the effect, and CurseText and
 * RequiredWaveNumber feed display and unlocking.
 */
using UnityEngine;

interface ICurse
{
    void Activate();
    string CurseText { get; }
}

public abstract class Curse : ScriptableObject, ICurse
{
    abstract public void Activate();
    abstract public string CurseText { get; }
    abstract public int RequiredWaveNumber { get; }
}
