/*
 * Holds the selected level type as a static string that survives scene loads; it defaults to the
 * necromancer level.
 */
using UnityEngine;

public class GameLevelManager : MonoBehaviour
{
    private static string levelType = NECROMANCER_LEVEL;

    /// <summary>
    /// GameManager switches on these exact strings, so any value outside this list starts no mode.
    /// </summary>
    public const string NECROMANCER_LEVEL = "normal: necromancer";
    public const string ZOMBIE_LORD_LEVEL = "normal: zombie lord";
    public const string WILD_ZOMBIE_HOUND_LEVEL = "normal: wild zombie hound";
    public const string ARMORED_SKELETON_LEVEL = "normal: armored skeleton";
    public const string SKELETON_KING_LEVEL = "normal: skeleton king";
    public const string TUTORIAL_BASICS ="tutorial: basics";
    public const string TUTORIAL_ENEMIES = "tutorial: enemies";
    public const string TUTORIAL_SKILLS = "tutorial: skills";
    public const string TUTORIAL_ENCOUNTERS = "tutorial: encounters";
    public const string TUTORIAL_CONSUMABLES = "tutorial: consumables";
    public const string PRACTICE_MODE_LEVEL = "practice mode";
    public const string ENDLESS_MODE_LEVEL = "endless mode";

    /// <summary>
    /// Any string is stored; it is not checked against the constants.
    /// </summary>
    public static void setLevelType(string level)
    {
        levelType = level;
    }

    public static string getLevelType()
    {
        return levelType;
    }
}
