/*
 * Handles hits on the carriage. Each hit adds the damage to its Stats health, reduces
 * CoinManager's count by the same amount, plays a hit sound and spills that many coins. Practice
 * and tutorial levels only change the health.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class Carriage : MonoBehaviour, IHitable {

	private Stats stats;
	public AudioClip hitSound;
	private AudioSourceSoundsManager gameSoundsManager;
	private int coinsToDrop;

	private bool practiceMode;

	private void Awake() {
		stats = GetComponent<Stats>();
	}

	void Start () {
		gameSoundsManager = ReferenceManager.gameSoundsManager;
		var levelType = GameLevelManager.getLevelType();
		// Practice mode is decided once at Start from the level type string. Any of these six
		// names turns off coin loss, sound and coin drops.
		practiceMode = levelType == "practice mode" ||
		levelType == "tutorial: basics" ||
		levelType == "tutorial: encounters" ||
		levelType == "tutorial: enemies" ||
		levelType == "tutorial: consumables" ||
		levelType == "tutorial: skills";
	}

	public void DropCoin() {
		Coin.CreateCoin(transform.position, 1);
	}

	private void DropCoins() {
		Coin.CreateCoin(transform.position, coinsToDrop);
		coinsToDrop = 0;
	}

	public void Hit(int damage, GameObject attacker) {
		stats._Health += damage;

		if (practiceMode) {
			return;
		}

		CoinManager.DecreaseCount(damage);
		gameSoundsManager.PlayOneShot(hitSound);
		// Only the first hit after a drop schedules DropCoins one frame-length later. Later hits
		// before it fires just add to coinsToDrop, so hits of 2 and 3 in that window spawn one
		// pile of 5. DropCoins resets the counter to 0, so the next hit schedules a new drop.
		if (coinsToDrop == 0) {
			Invoke("DropCoins", Time.deltaTime);
		}
		coinsToDrop += damage;
	}
}
