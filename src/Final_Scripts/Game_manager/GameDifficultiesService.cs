/*
 * Holds the chosen difficulty, saved in PlayerPrefs under one key and mirrored in Current. Init
 * must run before Current is read, and a fresh install defaults to easy.
 */
using UnityEngine;

public static class GameDifficultiesService
{
	public const string EASY = "easy";
	public const string NORMAL = "normal";
	public const string HARD = "hard";
	public static string Current { get; private set; }

	public static void Init()
	{
		if(!PlayerPrefs.HasKey("difficulty"))
			PlayerPrefs.SetString("difficulty", EASY);

		Current = PlayerPrefs.GetString("difficulty");
	}

	public static void ChangeToEasy()
	{
		PlayerPrefs.SetString("difficulty", EASY);
		Current = EASY;
	}

	public static void ChangeToNormal()
	{
		PlayerPrefs.SetString("difficulty", NORMAL);
		Current = NORMAL;
	}

	public static void ChangeToHard()
	{
		PlayerPrefs.SetString("difficulty", HARD);
		Current = HARD;
	}

}
