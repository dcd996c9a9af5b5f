/*
 * Stores its game object in a static field on Awake, then hides it, so the GUI stays reachable
 * through that field while inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossFightGUI : MonoBehaviour
{
    public static GameObject bossFightGUIGameObject;

    public Text bossName;
    public Slider bossHealthBar;
    public Slider interruptBar;
    public GameObject interruptBarContainer;

    private void Awake()
    {
        bossFightGUIGameObject = gameObject;
        gameObject.SetActive(false);
    }
}
