/*
 * Tracks a bandit's experience against cumulative level thresholds up to level 20 and levels it up
 * as thresholds are passed. GiveExp adds experience, and LevelUp raises level and skill points and
 * recomputes in-level progress. Experience-gain notifications are batched into one event call half
 * a second later, while level-ups notify at once.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class BanditExperience : MonoBehaviour {

	public delegate void CharacterExperienceGain();
	public event CharacterExperienceGain OnCharacterExperienceGain;

	public delegate void CharacterLevelUp();
	public event CharacterLevelUp OnCharacterLevelUp;
	public ExperienceManager experienceManager;
	public GameObject LevelUpEffect;

	private Stats stats;
	/// <summary>
	/// Maps a level to the total experience needed to reach it: level 1 needs 0 and level 20 needs
	/// 2950.
	/// </summary>
	private Dictionary<int, int> expTillLevel = new Dictionary<int, int>();
	private const int MAX_LEVEL = 20;
	public int maxExpNeeded;
	private bool updating;
	private int _expMultiplier = 1;

	private bool maxLevelReached {
		get {
			return stats.Level == MAX_LEVEL;
		}
	}

	private bool newLevelReached {
		get {
			return stats.Experience >= stats.ExperienceForNextLevel;
		}
	}
	
	private void Awake () {
		LevelUpEffect.SetActive(false);
		stats = GetComponent<Stats>();
    	expTillLevel.Add(1, 0);
		expTillLevel.Add(2, 50);
		expTillLevel.Add(3, 100);
		expTillLevel.Add(4, 150);
		expTillLevel.Add(5, 250);
		expTillLevel.Add(6, 350);
		expTillLevel.Add(7, 450);
		expTillLevel.Add(8, 550);
		expTillLevel.Add(9, 700);
		expTillLevel.Add(10, 850);
		expTillLevel.Add(11, 1000);
		expTillLevel.Add(12, 1150);
		expTillLevel.Add(13, 1350);
		expTillLevel.Add(14, 1550);
		expTillLevel.Add(15, 1750);
		expTillLevel.Add(16, 1950);
		expTillLevel.Add(17, 2200);
		expTillLevel.Add(18, 2450);
		expTillLevel.Add(19, 2700);
		expTillLevel.Add(MAX_LEVEL, 2950);
		maxExpNeeded = 2950;
		UpdateExperienceForNextLevel();

		experienceManager.Register(gameObject, this);
		if (GameDifficultiesService.Current == "easy") {
			_expMultiplier = 2;
		}
	}

	private void UpdateExperienceForNextLevel() {
		if (maxLevelReached) {
			stats.Experience = stats.ExperienceForNextLevel;
			stats.CurrentLevelExperience = stats.ExperienceForNextLevel;
			return;
		}
		// Progress is counted from the current level's threshold. At level 3 with 120 experience,
		// CurrentLevelExperience is 20 and the next target is 150. Both lookups need stats.Level
		// between 1 and 19 here.
		stats.CurrentLevelExperience = stats.Experience - expTillLevel[stats.Level];
		stats.ExperienceForNextLevel = expTillLevel[stats.Level + 1];
	}

	public void GiveExp(int exp) {
		if (maxLevelReached) {
			return;
		}

		if (_expMultiplier > 1) {
			// On easy difficulty every gain is doubled before it is added.
			exp *= _expMultiplier;
		}

		stats.Experience += exp;
		stats.CurrentLevelExperience += exp;
		// The loop allows several levels from one gain. At level 1 with 0 experience, a gain of
		// 120 passes 50 and 100 and stops at level 3.
		while (newLevelReached && !maxLevelReached) {
			LevelUp();
		}
		// While one notification is pending, further gains only add experience. The single
		// ExpUpdate call 0.5 s later reports them all.
		if (OnCharacterExperienceGain != null && !updating) {
			updating = true;
			Invoke("ExpUpdate", 0.5f);
		}
	}

	private void ExpUpdate() {
		OnCharacterExperienceGain();
		updating = false;
	}

	private void LevelUp() {
		stats.Level++;
		stats.SkillPoints++;
		LevelUpEffect.SetActive(true);
		UpdateExperienceForNextLevel();
		if (OnCharacterLevelUp != null) {
			OnCharacterLevelUp();
		}
	}

	/// <summary>
	/// Calls LevelUp directly, without the experience threshold check.
	/// </summary>
	public void ForceLevelUp() {
		LevelUp();
	}
}
