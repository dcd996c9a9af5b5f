/*
 * Picks a random curse and activates it. Shuffle rolls 1–100, and GetCurseByNumber maps the roll
 * to one of three pools. Each Take method first narrows its pool to curses whose
 * RequiredWaveNumber is at or below the current wave of the cached WaveManager. Additional-stats
 * curses are removed once drawn. Temporary-boost curses are parked in a private storage list until
 * ResetTemporaryBoostCurses returns them to their pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CurseManager : MonoBehaviour
{
    /// <summary>
    /// Enemy curses are never removed, so they can be drawn again and again and also serve as the
    /// fallback pool.
    /// </summary>
    public List<Curse> enemiesCurses;
    public List<Curse> additionalStatsCurses;
    public List<Curse> temporaryBoostCurses;
    /// <summary>
    /// Holds the boost curses drawn since the last reset, so each one can be drawn only once until
    /// ResetTemporaryBoostCurses runs.
    /// </summary>
    List<Curse> temporaryBoostCursesStorage = new List<Curse>();

    WaveManager waveManager;

    void Start()
    {
        waveManager = ReferenceManager.waveManager;
    }

    public void ResetTemporaryBoostCurses()
    {
        foreach (Curse curse in temporaryBoostCursesStorage) {
            temporaryBoostCurses.Add(curse);
        }
        temporaryBoostCursesStorage.Clear();
    }

    public Curse Shuffle()
    {
        // Random.Range with int arguments excludes the upper bound, so the roll runs from 1 to 100
        // inclusive.
        Curse curse = GetCurseByNumber(Random.Range(1, 101));
        curse.Activate();

        return curse;
    }

    Curse GetCurseByNumber(int curseNumber)
    {
        if (curseNumber <= 60) {
            return TakeEnemiesCurse();
        }
        else if (additionalStatsCurses.Count > 0 && curseNumber > 60 && curseNumber <= 85) {
            return TakeAdditionalStatsCurse();
        }
        else if (temporaryBoostCurses.Count > 0 && curseNumber > 85 && curseNumber <= 100) {
            return TakeTemporaryBoostCurse();
        }

        return TakeEnemiesCurse();
    }

    Curse TakeEnemiesCurse()
    {
        List<Curse> availableCurses = enemiesCurses.Where(x => x.RequiredWaveNumber <= waveManager.GetWaveNumber()).ToList();
        return availableCurses[Random.Range(0, availableCurses.Count)];
    }

    Curse TakeAdditionalStatsCurse()
    {
        List<Curse> availableCurses = additionalStatsCurses.Where(x => x.RequiredWaveNumber <= waveManager.GetWaveNumber()).ToList();
        if (availableCurses.Count == 0) {
            // When no stats curse is unlocked yet, the roll starts over; for example, a roll of 70
            // at wave 1, with every stats curse needing wave 3, draws again.
            return GetCurseByNumber(Random.Range(1, 101));
        }

        int number = Random.Range(0, availableCurses.Count);
        Curse curse = availableCurses[number];

        additionalStatsCurses.Remove(curse);
        return curse;
    }

    Curse TakeTemporaryBoostCurse()
    {
        List<Curse> availableCurses = temporaryBoostCurses.Where(x => x.RequiredWaveNumber <= waveManager.GetWaveNumber()).ToList();
        if (availableCurses.Count == 0) {
            return GetCurseByNumber(Random.Range(1, 101));
        }

        int number = Random.Range(0, availableCurses.Count);
        Curse curse = availableCurses[number];

        temporaryBoostCursesStorage.Add(curse);
        temporaryBoostCurses.Remove(curse);
        return curse;
    }
}
