/*
 * Shows the current difficulty on the start screen and lets the player switch it. CheckStatus
 * disables the button of the active difficulty and writes that difficulty's description, looked up
 * by GameDifficultiesService's key. Each Toggle method changes the difficulty and then refreshes.
 * Start builds the lookup table and refreshes. _initialized stops OnEnable, which runs before the
 * first Start, from reading the table before it exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StartingScreenDifficultyManager : MonoBehaviour
{
    public Text DifficultyText;
    public Button EasyToggleButton, NormalToggleButton, HardToggleButton;

    private bool _initialized;

    private string _easyText, _normalText, _hardText;
    private Dictionary<string, string> _difficultyTexts;

    private void Start()
    {
        _easyText = "Difficulty: Easy\n2x less enemies\n2x less reward\nStarting with 200 coins";
        _normalText = "Difficulty: Normal\nStarting with 100 coins";
        _hardText = "Difficulty: Hard\n1.5x stronger enemies\n2x more reward\nStarting with 100 coins";

        _difficultyTexts = new Dictionary<string, string>()
        {
            { GameDifficultiesService.EASY, _easyText },
            { GameDifficultiesService.NORMAL, _normalText },
            { GameDifficultiesService.HARD, _hardText }
        };

        CheckStatus();

        _initialized = true;
    }

    private void OnEnable()
    {
        if (_initialized)
        {
            CheckStatus();
        }
    }

    private void CheckStatus()
    {
        // Only the active difficulty's button is disabled. For example, when Current is NORMAL,
        // Easy and Hard stay clickable.
        EasyToggleButton.interactable = GameDifficultiesService.Current != GameDifficultiesService.EASY;
        NormalToggleButton.interactable = GameDifficultiesService.Current != GameDifficultiesService.NORMAL;
        HardToggleButton.interactable = GameDifficultiesService.Current != GameDifficultiesService.HARD;
        // If Current holds anything other than the three keys, the dictionary indexer throws
        // KeyNotFoundException.
        DifficultyText.text = _difficultyTexts[GameDifficultiesService.Current];
    }

    public void ToggleEasy()
    {
        GameDifficultiesService.ChangeToEasy();
        CheckStatus();
    }

    public void ToggleNormal()
    {
        GameDifficultiesService.ChangeToNormal();
        CheckStatus();
    }

    public void ToggleHard()
    {
        GameDifficultiesService.ChangeToHard();
        CheckStatus();
    }
}
