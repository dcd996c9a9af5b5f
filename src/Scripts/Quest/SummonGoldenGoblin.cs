/*
 * On Start, spawns the golden goblin prefab at the enemy exit point taken from ReferenceManager,
 * offsets it by its own size, and hands it this object as its coin target.
 */
using UnityEngine;

public class SummonGoldenGoblin : MonoBehaviour
{
    public GameObject goldenGoblinPrefab;

    private GameObject enemyExitPoint;

    private void Start()
    {
        enemyExitPoint = ReferenceManager.enemyExitPoint;
        Summon();
    }

    private void Summon()
    {
        GameObject goblin = Instantiate(goldenGoblinPrefab, enemyExitPoint.transform.position, Quaternion.identity);
        var renderer = goblin.GetComponent<Renderer>();
        // Moves the goblin by its renderer's world-space half-size on each axis; extents of (0.5,
        // 1) shift it 0.5 right and 1 up.
        goblin.transform.position += renderer.bounds.extents;
        goblin.GetComponent<GoldenGoblin>().SetCoinTarget(gameObject);
    }
}
