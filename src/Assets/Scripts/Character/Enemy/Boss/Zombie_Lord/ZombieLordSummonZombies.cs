/*
 * Spawns zombie waves on two spawner lines for the lord and its lamp. Summon alternates between a
 * two-unit wave on the front and back lines and a one-unit wave on the back line, and each unit
 * has a 10% chance to be a giant. SummonSimpleOnly spawns one servant on each line.
 */
using UnityEngine;

public class ZombieLordSummonZombies : MonoBehaviour
{
	public GameObject zombieServant;
	public GameObject zombieGiant;
	public GameObject backLineSpawnerObject;
	public GameObject frontLineSpawnerObject;

	private ISpawner backLine;
	private ISpawner frontLine;
	private bool isSpawnedOnFrontLine = false;
	private float summonGiantChance = 0.1f;

	void Awake()
	{
		backLine = backLineSpawnerObject.GetComponent<ISpawner>();
		frontLine = frontLineSpawnerObject.GetComponent<ISpawner>();
	}

	public void Summon() {

		if (isSpawnedOnFrontLine) {
			backLine.Spawn(RandomChance.isSuccess(summonGiantChance) ? zombieGiant : zombieServant);
		} else {
			frontLine.Spawn(RandomChance.isSuccess(summonGiantChance) ? zombieGiant : zombieServant);
			backLine.Spawn(RandomChance.isSuccess(summonGiantChance) ? zombieGiant : zombieServant);
		}

		isSpawnedOnFrontLine = !isSpawnedOnFrontLine;
	}

	public void SummonSimpleOnly() {
		frontLine.Spawn(zombieServant);
		backLine.Spawn(zombieServant);
	}
}
