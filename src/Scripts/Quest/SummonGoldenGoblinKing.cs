/*
 * On Start, spawns the golden goblin king prefab at the ReferenceManager enemy exit point, shifts
 * it by its own half-size, and gives it this object as its crown target.
 */
using UnityEngine;

public class SummonGoldenGoblinKing : MonoBehaviour
{
    public GameObject goldenGoblinKingPrefab;

    private GameObject enemyExitPoint;

    private void Start()
    {
        enemyExitPoint = ReferenceManager.enemyExitPoint;
        Summon();
    }

    private void Summon()
    {
        GameObject goblinKing = Instantiate(goldenGoblinKingPrefab, enemyExitPoint.transform.position, Quaternion.identity);
        var renderer = goblinKing.GetComponent<Renderer>();
        // Adds the renderer's bounds extents; for example, extents of (1, 1.5) move the king 1
        // right and 1.5 up from the exit point.
        goblinKing.transform.position += renderer.bounds.extents;
        goblinKing.GetComponent<GoldenGoblinKing>().SetCrownTarget(gameObject);
    }
}
