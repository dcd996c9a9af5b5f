using UnityEngine;

public class GameLevelSelector : MonoBehaviour
{
    public void setNecromancerLevel()
    {
        GameLevelManager.setLevelType(GameLevelManager.NECROMANCER_LEVEL);
    }

    public void setZombieLordLevel()
    {
        GameLevelManager.setLevelType(GameLevelManager.ZOMBIE_LORD_LEVEL);
    }

    public void setWildZombieHoundLevel()
    {
        GameLevelManager.setLevelType(GameLevelManager.WILD_ZOMBIE_HOUND_LEVEL);
    }

    public void setArmoredSkeletonLevel()
    {
        GameLevelManager.setLevelType(GameLevelManager.ARMORED_SKELETON_LEVEL);
    }

    public void setSkeletonKingLevel()
    {
        GameLevelManager.setLevelType(GameLevelManager.SKELETON_KING_LEVEL);
    }

    public void setEndlessMode()
    {
        GameLevelManager.setLevelType(GameLevelManager.ENDLESS_MODE_LEVEL);
    }
}
