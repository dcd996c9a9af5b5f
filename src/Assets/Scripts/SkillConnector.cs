/*
 * Binds one skill slot of a bandit's HUD panel to the skill at skillIndex. Start looks up the
 * bandit's components, and Update redraws the cooldown fill, level-up button and enhanced borders
 * every frame. FixedUpdate enables the button only while the skill can be cast. Casting happens in
 * two steps: Hold marks the slot as held and calls the skill's Hold. Activate then fires the skill
 * and starts its cooldown; it runs on a MouseUp seen in OnGUI or from HoldLeft. Each level-up
 * spends a skill point and lights one gem.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillConnector : MonoBehaviour
{
    public int skillIndex;
    public Panel parentPanel;

    public GameObject[] skillLevelGems;
    public GameObject skillLevelButton;
    public GameObject skillEnhancedBorders;

    private GameObject bandit;
    private BanditSkills skills;
    private BanditSkillCooldowns skillCooldowns;
    private WeaponSlot weaponSlot;
    private Stats stats;

    public Image skillCooldownImage;
    public Image skillImage;
    public Button skillButton;
    public GameObject disabledButtonOverlay;

    private ISkill skill;
    private bool holding;
    private Color colorAfterLevel1 = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    private float lastCooldown = 1f;

    /// <summary>
    /// While held, this stays true so the cast can still finish on release. Otherwise the skill
    /// must be off cooldown, and the bandit must not be reloading or casting. Its weapon must be
    /// ready, it must have ammo if the skill needs it, and the skill must be at least level 1.
    /// </summary>
    private bool canCast
    {
        get { return holding || (!skillCooldowns.IsOnCooldown(skill.Name) && !stats.isReloading && !stats.isCasting && stats.isWeaponReady && (skill.IsRequireAmmo ? stats.Ammo > 0 : true) && skill.Level > 0); }
    }
    private bool skillLevelUpAvailable { get { return skill.CanLevelUp && stats.SkillPoints > 0; } }

    private void Awake()
    {        
        skillLevelButton.SetActive(false);

        foreach (GameObject skillLevelGem in skillLevelGems)
        {
            skillLevelGem.SetActive(false);
        }
    }

    private void Start()
    {
        bandit = parentPanel.data.bandit;
        skills = bandit.GetComponent<BanditSkills>();
        skillCooldowns = bandit.GetComponent<BanditSkillCooldowns>();
        weaponSlot = bandit.GetComponent<WeaponSlot>();
        stats = bandit.GetComponent<Stats>();

        if (skills.IsSkillExists(skillIndex))
        {
            UpdateSkill(skills.GetSkill(skillIndex));
        }

        weaponSlot.OnWeaponChanged += OnWeaponChanged;
        skillImage.fillAmount = 1f;
    }

    private void Update()
    {
        if(skill == null)
        {
            return;
        }

		// Fill is the elapsed share of the cooldown: with lastCooldown 4 and 1 second remaining,
		// it is (4 - 1) / 4 = 0.75, and it reaches 1 when no time remains.
		skillImage.fillAmount = (lastCooldown - skillCooldowns.GetRemainingTime(skill.Name)) / lastCooldown;
        skillLevelButton.SetActive(skillLevelUpAvailable);
        skillEnhancedBorders.SetActive(skill.IsEnhanced);
    }

    private void FixedUpdate()
    {
        // Retries the lookup each physics step until a skill is bound, because Start binds one
        // only when IsSkillExists is true.
        if(skill == null)
        {
            UpdateSkill(skills.GetSkill(skillIndex));
        }

        disabledButtonOverlay.SetActive(!canCast);
        skillButton.interactable = canCast;
    }

    private void OnGUI()
    {
        if(skill == null)
        {
            return;
        }

        // rawType still reports MouseUp after another control has used the event, so releasing
        // anywhere completes a held cast.
        if(holding && Event.current.rawType == EventType.MouseUp)
        {
            Activate();
        }
    }

    public void Activate()
    {
        if(!canCast || !holding)
        {
            return;
        }

        // Clearing holding first keeps a second release from activating the skill again.
        holding = false;
        skill.Activate();
        skillCooldowns.SetCooldown(skill.Name, skill.Cooldown);
        // lastCooldown is the denominator of the fill in Update, so it must match the cooldown
        // just set.
        lastCooldown = skill.Cooldown;
    }

    public void Hold()
    {
        if (!canCast || holding)
        {
            return;
        }

        holding = true;
        skill.Hold();
    }

    public void HoldLeft()
    {
        // Drag-capable skills stay held when the pointer leaves the button, while the others fire
        // immediately.
        if (skill.SupportDrag)
        {
            return;
        }

        if(holding)
        {
            Activate();
        }
    }

    private void UpdateSkill(ISkill newSkill)
    {
        skill = newSkill;
        UpdateSkillImage();
        lastCooldown = newSkill.Cooldown;
    }

    private void UpdateSkillImage()
    {
		skillImage.sprite = skill.Icon;
        skillCooldownImage.sprite = skill.Icon;
    }

    private void OnWeaponChanged()
    {
        ISkill newSkill = skills.GetSkill(skillIndex);
        if(newSkill.Equals(skill))
        {
            return;
        }

        UpdateSkill(newSkill);
    }

    public void LevelUpSkill()
    {
        if(!skillLevelUpAvailable)
        {
            return;
        }

        stats.SkillPoints--;
        skills.LevelUpSkills(skill);
        // Gems are indexed by level minus one, so reaching level 2 lights skillLevelGems[1].
        skillLevelGems[skill.Level - 1].SetActive(true);
        if (skill.Level == 1)
        {
            disabledButtonOverlay.GetComponent<Image>().color = colorAfterLevel1;
        }
    }
}
