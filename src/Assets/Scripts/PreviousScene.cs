/*
 * Holds one static scene build index across scene loads; -1 means none has been recorded yet.
 */
using UnityEngine;

public class PreviousScene : MonoBehaviour {

    private static int previousSceneIndex = -1;

	public static void setSceneIndex(int index)
    {
        previousSceneIndex = index;
    }

    public static int getSceneIndex()
    {
        return previousSceneIndex;
    }

}
