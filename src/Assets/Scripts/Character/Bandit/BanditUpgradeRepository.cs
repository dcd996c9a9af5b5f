/*
 * Stores coin-bought upgrade levels for four bandits, indexed 0 to 3, in three tracks each:
 * damage, range and skills power. Levels are loaded from PlayerPrefs on Awake and clamped to their
 * caps, then read through GetDamage, GetRange and GetSkillsPower. They are priced from one shared
 * table by current level and raised by the Buy methods. Each Buy checks affordability, takes coins
 * from CoinsRepository, then persists the new level and reports an analytics event. All price and
 * purchase logic relies on the in-memory level never exceeding its cap.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Character.Bandit {
    public class BanditsUpgradeRepository : MonoBehaviour {
        /// <summary>
        /// PlayerPrefs keys, one per bandit and track; each key is also the name sent with that
        /// upgrade's analytics event. Renaming one means the saved level for that upgrade is no
        /// longer read back.
        /// </summary>
        private const string Bandit1DamageKey = "B1D";
        private const string Bandit2DamageKey = "B2D";
        private const string Bandit3DamageKey = "B3D";
        private const string Bandit4DamageKey = "B4D";
        private const string Bandit1RangeKey = "B1R";
        private const string Bandit2RangeKey = "B2R";
        private const string Bandit3RangeKey = "B3R";
        private const string Bandit4RangeKey = "B4R";
        private const string Bandit1SkillsPowerKey = "B1SP";
        private const string Bandit2SkillsPowerKey = "B2SP";
        private const string Bandit3SkillsPowerKey = "B3SP";
        private const string Bandit4SkillsPowerKey = "B4SP";

        /// <summary>
        /// In-memory copies of the saved levels. Every read and purchase goes through these, and
        /// only the Inc methods write them back to PlayerPrefs.
        /// </summary>
        private int _bandit1Damage;
        private int _bandit2Damage;
        private int _bandit3Damage;
        private int _bandit4Damage;
        private int _bandit1Range;
        private int _bandit2Range;
        private int _bandit3Range;
        private int _bandit4Range;
        private int _bandit1SkillsPower;
        private int _bandit2SkillsPower;
        private int _bandit3SkillsPower;
        private int _bandit4SkillsPower;

        /// <summary>
        /// Maps a current level to the price of the next level, shared by all three tracks.
        /// </summary>
        private Dictionary<int, int> _levelAndPriceMap;

        /// <summary>
        /// Caps for each track. A level equal to its cap reads as "Max" and cannot be bought.
        /// </summary>
        private const int DamageMax = 10;
        private const int RangeMax = 10;
        private const int SkillsPowerMax = 20;
        /// <summary>
        /// Supplies the coin balance checked by the CanBuy methods and is charged by the Buy
        /// methods, so it must be assigned before either is called.
        /// </summary>
        public CoinsRepository CoinsRepository;

        private void Awake() {
            // Only the bandit 1 damage key is checked. When it exists, none of the twelve keys is
            // written here.
            if (!PlayerPrefs.HasKey(Bandit1DamageKey)) {
                PlayerPrefs.SetInt(Bandit1DamageKey, 0);
                PlayerPrefs.SetInt(Bandit2DamageKey, 0);
                PlayerPrefs.SetInt(Bandit3DamageKey, 0);
                PlayerPrefs.SetInt(Bandit4DamageKey, 0);
                PlayerPrefs.SetInt(Bandit1RangeKey, 0);
                PlayerPrefs.SetInt(Bandit2RangeKey, 0);
                PlayerPrefs.SetInt(Bandit3RangeKey, 0);
                PlayerPrefs.SetInt(Bandit4RangeKey, 0);
                PlayerPrefs.SetInt(Bandit1SkillsPowerKey, 0);
                PlayerPrefs.SetInt(Bandit2SkillsPowerKey, 0);
                PlayerPrefs.SetInt(Bandit3SkillsPowerKey, 0);
                PlayerPrefs.SetInt(Bandit4SkillsPowerKey, 0);
            }

            // GetInt returns 0 for a key that is absent.
            _bandit1Damage = PlayerPrefs.GetInt(Bandit1DamageKey);
            _bandit2Damage = PlayerPrefs.GetInt(Bandit2DamageKey);
            _bandit3Damage = PlayerPrefs.GetInt(Bandit3DamageKey);
            _bandit4Damage = PlayerPrefs.GetInt(Bandit4DamageKey);
        
            _bandit1Range = PlayerPrefs.GetInt(Bandit1RangeKey);
            _bandit2Range = PlayerPrefs.GetInt(Bandit2RangeKey);
            _bandit3Range = PlayerPrefs.GetInt(Bandit3RangeKey);
            _bandit4Range = PlayerPrefs.GetInt(Bandit4RangeKey);
        
            _bandit1SkillsPower = PlayerPrefs.GetInt(Bandit1SkillsPowerKey);
            _bandit2SkillsPower = PlayerPrefs.GetInt(Bandit2SkillsPowerKey);
            _bandit3SkillsPower = PlayerPrefs.GetInt(Bandit3SkillsPowerKey);
            _bandit4SkillsPower = PlayerPrefs.GetInt(Bandit4SkillsPowerKey);

            // validate if upgrade value is out of range
            ValidateUpgradeValues();
            
            // The price is 100 plus 25 coins per level already bought: level 0 costs 100 and level
            // 19 costs 575. Level 20, the skills power cap, maps to 0, but the cap checks return
            // before it is read. Damage and range stop at 10, so they use only entries 0 to 9.
            // Raising any cap above 20 needs new entries here, or lookups throw
            // KeyNotFoundException.
            _levelAndPriceMap = new Dictionary<int, int> {
                {0, 100},
                {1, 125},
                {2, 150},
                {3, 175},
                {4, 200},
                {5, 225},
                {6, 250},
                {7, 275},
                {8, 300},
                {9, 325},
                {10, 350},
                {11, 375},
                {12, 400},
                {13, 425},
                {14, 450},
                {15, 475},
                {16, 500},
                {17, 525},
                {18, 550},
                {19, 575},
                { SkillsPowerMax, 0 }
            };
        }

        /// <summary>
        /// Indices outside 0 to 3 return 0, the same as an un-upgraded bandit. GetRange and
        /// GetSkillsPower follow the same rule.
        /// </summary>
        public int GetDamage(int index) {
            switch (index) {
                case 0:
                    return _bandit1Damage;
                case 1:
                    return _bandit2Damage;
                case 2:
                    return _bandit3Damage;
                case 3:
                    return _bandit4Damage;
                default:
                    return 0;
            }
        }

        public int GetRange(int index) {
            switch (index) {
                case 0:
                    return _bandit1Range;
                case 1:
                    return _bandit2Range;
                case 2:
                    return _bandit3Range;
                case 3:
                    return _bandit4Range;
                default:
                    return 0;
            }
        }
        
        public int GetSkillsPower(int index) {
            switch (index) {
                case 0:
                    return _bandit1SkillsPower;
                case 1:
                    return _bandit2SkillsPower;
                case 2:
                    return _bandit3SkillsPower;
                case 3:
                    return _bandit4SkillsPower;
                default:
                    return 0;
            }
        }
        
        /// <summary>
        /// Returns "Max" at the cap, otherwise the next price with " coins" appended; damage level
        /// 3 gives "175 coins".
        /// </summary>
        public string GetNextDamagePriceString(int index) {
            var damage = GetDamage(index);
            // An equality test is enough for the cap because ValidateUpgradeValues has already
            // pulled any larger saved value down to the cap.
            if (damage == DamageMax) {
                return "Max";
            }
            return _levelAndPriceMap[damage] + " coins";
        }
        
        public string GetNextRangePriceString(int index) {
            var range = GetRange(index);
            if (range == RangeMax) {
                return "Max";
            }
            return _levelAndPriceMap[range] + " coins";
        }
        public string GetNextSkillsPowerPriceString(int index) {
            var skillsPower = GetSkillsPower(index);
            if (skillsPower == SkillsPowerMax) {
                return "Max";
            }
            return _levelAndPriceMap[skillsPower] + " coins";
        }

        /// <summary>
        /// Affordable means the coin amount is at least the price. Holding exactly 175 coins allows
        /// buying damage level 4 from level 3.
        /// </summary>
        public bool CanBuyDamage(int index) {
            var damage = GetDamage(index);
            if (damage == DamageMax) {
                return false;
            }
            
            return CoinsRepository.Amount() >= _levelAndPriceMap[damage];
        }
        
        public bool CanBuyRange(int index) {
            var range = GetRange(index);
            if (range == RangeMax) {
                return false;
            }
            
            return CoinsRepository.Amount() >= _levelAndPriceMap[range];
        }
        
        public bool CanBuySkillsPower(int index) {
            var skillsPower = GetSkillsPower(index);
            if (skillsPower == SkillsPowerMax) {
                return false;
            }
            
            return CoinsRepository.Amount() >= _levelAndPriceMap[skillsPower];
        }
        
        public void BuyDamage(int index) {
            if (CanBuyDamage(index)) {
                // The price is read at the current level before IncDamage raises it. Reversing
                // these two steps would charge the following level's price.
                CoinsRepository.Reduce(_levelAndPriceMap[GetDamage(index)]);
                IncDamage(index);
            }
        }
        
        public void BuyRange(int index) {
            if (CanBuyRange(index)) {
                CoinsRepository.Reduce(_levelAndPriceMap[GetRange(index)]);
                IncRange(index);
            }
        }
        /// <summary>
        /// At skills power 19, buying charges 575 coins and moves the level to 20, after which
        /// GetNextSkillsPowerPriceString returns "Max".
        /// </summary>
        public void BuySkillsPower(int index) {
            if (CanBuySkillsPower(index)) {
                CoinsRepository.Reduce(_levelAndPriceMap[GetSkillsPower(index)]);
                IncSkillsPower(index);
            }
        }
        /// <summary>
        /// Raises the level by one, saves it under its key and sends that key with the analytics
        /// event. Indices outside 0 to 3 match no case and change nothing; IncRange and
        /// IncSkillsPower do the same.
        /// </summary>
        private void IncDamage(int index) {
            switch (index) {
                case 0: {
                    _bandit1Damage++;
                    PlayerPrefs.SetInt(Bandit1DamageKey, _bandit1Damage);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit1DamageKey);
                    break;
                }
                case 1: {
                    _bandit2Damage++;
                    PlayerPrefs.SetInt(Bandit2DamageKey, _bandit2Damage);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit2DamageKey);
                    break;
                }
                case 2: {
                    _bandit3Damage++;
                    PlayerPrefs.SetInt(Bandit3DamageKey, _bandit3Damage);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit3DamageKey);
                    break;
                }
                case 3: {
                    _bandit4Damage++;
                    PlayerPrefs.SetInt(Bandit4DamageKey, _bandit4Damage);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit4DamageKey);
                    break;
                }
            }
        }

        private void IncRange(int index) {
            switch (index) {
                case 0: {
                    _bandit1Range++;
                    PlayerPrefs.SetInt(Bandit1RangeKey, _bandit1Range);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit1RangeKey);
                    break;
                }
                case 1: {
                    _bandit2Range++;
                    PlayerPrefs.SetInt(Bandit2RangeKey, _bandit2Range);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit2RangeKey);
                    break;
                }
                case 2: {
                    _bandit3Range++;
                    PlayerPrefs.SetInt(Bandit3RangeKey, _bandit3Range);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit3RangeKey);
                    break;
                }
                case 3: {
                    _bandit4Range++;
                    PlayerPrefs.SetInt(Bandit4RangeKey, _bandit4Range);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit4RangeKey);
                    break;
                }
            }
        }
        
        private void IncSkillsPower(int index) {
            switch (index) {
                case 0: {
                    _bandit1SkillsPower++;
                    PlayerPrefs.SetInt(Bandit1SkillsPowerKey, _bandit1SkillsPower);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit1SkillsPowerKey);
                    break;
                }
                case 1: {
                    _bandit2SkillsPower++;
                    PlayerPrefs.SetInt(Bandit2SkillsPowerKey, _bandit2SkillsPower);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit2SkillsPowerKey);
                    break;
                }
                case 2: {
                    _bandit3SkillsPower++;
                    PlayerPrefs.SetInt(Bandit3SkillsPowerKey, _bandit3SkillsPower);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit3SkillsPowerKey);
                    break;
                }
                case 3: {
                    _bandit4SkillsPower++;
                    PlayerPrefs.SetInt(Bandit4SkillsPowerKey, _bandit4SkillsPower);
                    AnalyticsCustomEvents.CharacterUpgradeBoughtEvent(Bandit4SkillsPowerKey);
                    break;
                }
            }
        }

        /// <summary>
        /// Any loaded value above its cap is set to the cap in memory only, and PlayerPrefs keeps
        /// the stored number. Values at or below the cap pass through unchanged.
        /// </summary>
        private void ValidateUpgradeValues() {
            _bandit1Damage = _bandit1Damage > DamageMax ? DamageMax : _bandit1Damage;
            _bandit2Damage = _bandit2Damage > DamageMax ? DamageMax : _bandit2Damage;
            _bandit3Damage = _bandit3Damage > DamageMax ? DamageMax : _bandit3Damage;
            _bandit4Damage = _bandit4Damage > DamageMax ? DamageMax : _bandit4Damage;
        
            _bandit1Range = _bandit1Range > RangeMax ? RangeMax : _bandit1Range;
            _bandit2Range = _bandit2Range > RangeMax ? RangeMax : _bandit2Range;
            _bandit3Range = _bandit3Range > RangeMax ? RangeMax : _bandit3Range;
            _bandit4Range = _bandit4Range > RangeMax ? RangeMax : _bandit4Range;
        
            _bandit1SkillsPower = _bandit1SkillsPower > SkillsPowerMax ? SkillsPowerMax : _bandit1SkillsPower;
            _bandit2SkillsPower = _bandit2SkillsPower > SkillsPowerMax ? SkillsPowerMax : _bandit2SkillsPower;
            _bandit3SkillsPower = _bandit3SkillsPower > SkillsPowerMax ? SkillsPowerMax : _bandit3SkillsPower;
            _bandit4SkillsPower = _bandit4SkillsPower > SkillsPowerMax ? SkillsPowerMax : _bandit4SkillsPower;
        }
    }
}
