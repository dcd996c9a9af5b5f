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

    public void setTutorialBasics()
    {
        GameLevelManager.setLevelType(GameLevelManager.TUTORIAL_BASICS);
    }

    public void setTutorialEnemies()
    {
        GameLevelManager.setLevelType(GameLevelManager.TUTORIAL_ENEMIES);
    }

    public void setTutorialSkills()
    {
        GameLevelManager.setLevelType(GameLevelManager.TUTORIAL_SKILLS);
    }

    public void setTutorialEncounters()
    {
        GameLevelManager.setLevelType(GameLevelManager.TUTORIAL_ENCOUNTERS);
    }

    public void setTutorialConsumables()
    {
        GameLevelManager.setLevelType(GameLevelManager.TUTORIAL_CONSUMABLES);
    }

    public void setPracticeMode()
    {
        GameLevelManager.setLevelType(GameLevelManager.PRACTICE_MODE_LEVEL);
    }
}
