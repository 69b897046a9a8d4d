/*
 * Editor panel for tuning a boss. It builds one MGBossEdit_ModuleInfo per child module, mirrors
 * the boss's HP, animation and bullet multipliers into sliders, and exports everything as JSON.
 * Module HP is handled as shares of the boss's max HP. When one share changes, SetModuleHP copies
 * it to paired modules, leaves locked ones alone and rescales the rest in proportion. OnModuleLock
 * recomputes the free sliders' ranges after a lock toggle, and paths from GetPath key the exported
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MGBossEdit_BossInfo : MonoBehaviour
{
    public Text txtSliderHP;
    public Text txtSliderAnim;
    public Text txtSliderBullet;
    public Slider sliderHP;
    public Slider sliderAnim;
    public Slider sliderBullet;
    public MGBossController boss;
    public MGBossEdit_ModuleInfo[] moduleInfos;
    public GameObject prefabModInfo;
    public InputField ifExport;
    /// <summary>
    /// The largest share one module may take while every other module keeps minDistH; with 5
    /// modules it is 1 - 4 × 0.01 = 0.96.
    /// </summary>
    float maxDistH;
    float minDistH = 0.01f;

    void Start()
    {
        if (boss == null)
        {
            boss = GetComponentInChildren<MGBossController>();
        }

        // Entries line up by index with boss.childModules.
        moduleInfos = new MGBossEdit_ModuleInfo[boss.childModules.Length];

        if (prefabModInfo == null)
        {
            prefabModInfo = Resources.Load<GameObject>("MG/MGModuleInfo");
        }

        maxDistH = 1 - (moduleInfos.Length - 1) * minDistH;

        for (int i = 0; i < moduleInfos.Length; i++)
        {
            MGBossEdit_ModuleInfo moduleInfo = Instantiate(prefabModInfo).GetComponent<MGBossEdit_ModuleInfo>();
            moduleInfo.transform.SetParent(transform);
            moduleInfos[i] = moduleInfo;

            moduleInfo.bossInfo = this;
            moduleInfo.module = boss.childModules[i];
            moduleInfo.minHP = minDistH;
            // The initial upper bound is divided by the number of partners, or left whole for an
            // unpaired module.
            moduleInfo.maxHP = maxDistH / (moduleInfo.module.pairedModules.Length > 0 ? moduleInfo.module.pairedModules.Length : 1);
        }
    }

    public MGBossEdit_ModuleInfo GetInfoFromMod(MGBaseModule mod)
    {
        foreach (var info in moduleInfos)
        {
            // Linear search; returns null when no entry belongs to the module.
            if (info.module == mod) return info;
        }

        return null;
    }

    public void OnModuleLock()
    {
        float lockedHP = 0;
        bool isAvail = false;

        List<List<MGBossEdit_ModuleInfo>> pairedInfos = new List<List<MGBossEdit_ModuleInfo>>();
        int nonPaireds = 0;
        foreach (var info in moduleInfos)
        {
            // Locked shares count only above the minDistH floor.
            if (info.toggleLock.isOn)
            {
                lockedHP += info.module.parentHealthShare - minDistH;
            }
            else
            {
                // Unlocked paired modules are gathered into one group per pairing, so a partner
                // already in a group is not counted again. Unlocked unpaired modules are only
                // counted.
                if (info.module.pairedModules.Length > 0)
                {
                    bool hasTp = false;

                    foreach (var pairedGroup in pairedInfos)
                    {
                        if (pairedGroup.Contains(info))
                        {
                            hasTp = true;
                            break;
                        }
                    }

                    if (!hasTp)
                    {
                        var tp = new List<MGBossEdit_ModuleInfo>();
                        tp.Add(info);

                        foreach (var mod in info.module.pairedModules)
                        {
                            tp.Add(GetInfoFromMod(mod));
                        }

                        pairedInfos.Add(tp);
                    }
                }
                else
                {
                    nonPaireds += 1;
                }
                    
            }
        }

        // True when at most one free unit is left: a single paired group, or no groups and at most
        // one loose module. Then no other module could absorb a change, so every slider is
        // disabled.
        isAvail = pairedInfos.Count < 2 && nonPaireds == 0 || pairedInfos.Count == 0 && nonPaireds < 2;
        if (isAvail)
        {
            foreach (var info in moduleInfos)
            {
                info.sliderHP.interactable = false;
            }
        }
        else
        {
            foreach (var info in moduleInfos)
            {
                if (!info.toggleLock.isOn)
                {
                    info.sliderHP.interactable = true;
                }

                info.minHP = minDistH;
                // The new bound is what remains after locked shares, plus the partners' floors,
                // split across the pair group. Example: maxDistH 0.96, one module locked at 0.30
                // (lockedHP 0.29), and a module with one partner gets (0.96 - 0.29 + 0.01) / 2 =
                // 0.34.
                info.maxHP = (maxDistH - lockedHP + (info.module.pairedModules.Length > 0 ? info.module.pairedModules.Length * minDistH : 0))
                    / (info.module.pairedModules.Length > 0 ? info.module.pairedModules.Length + 1 : 1);
            }
        }
    }

    public void OnSliderHPChange(float val)
    {
        boss.SetHPMult(val);
    }

    public void OnSliderAnimChange(float val)
    {
        boss.SetAnimSpeedMult(val);
    }

    public void OnSliderBulletChange(float val)
    {
        boss.SetBulletSpeedMult(val);
    }

    private void Update()
    {
        if (boss != null)
        {
            // Passing false updates the sliders without firing their change callbacks, so this
            // mirroring does not feed back into the boss.
            sliderHP.Set(boss.healthMult, false);
            sliderAnim.Set(boss.animSpeedMult, false);
            sliderBullet.Set(boss.bulletSpeedMult, false);

            // Shows the boss max HP, with each multiplier as a percentage to one decimal; for
            // example, 0.85 shows as 85.0%.
            txtSliderHP.text = "TOTAL HP: " + boss.maxHp + " (" + (boss.healthMult * 100).ToString("F1") + "%)";
            txtSliderAnim.text = "ANIM SPD: " + (boss.animSpeedMult * 100).ToString("F1") + "%";
            txtSliderBullet.text = "BULLET SPD: " + (boss.bulletSpeedMult * 100).ToString("F1") + "%";
        }
    }

    public void SetModuleHP(MGBossEdit_ModuleInfo moduleInfo, float hpPercent)
    {
        List<MGBossEdit_ModuleInfo> remainings = new List<MGBossEdit_ModuleInfo>(moduleInfos);
        MGBaseModule mod = moduleInfo.module;

        // The module keeps its current fraction of health while its maximum is rescaled. Example:
        // boss maxHp 1000 and hpPercent 0.2, with 50 of 100 HP left, give maxHp 200 and hp 100.
        var hpPercentage = mod.hp / mod.maxHp;
        mod.maxHp = hpPercent * boss.maxHp;
        mod.hp = hpPercentage * mod.maxHp;

        // The budget left for every other module.
        float sumRemainingHP = 1 - hpPercent;
        // The combined old share of all modules outside this one's pair group, read before the
        // share is overwritten; it is the divisor for the proportional rescale.
        float remainingHPGroup = 1 - mod.parentHealthShare * (1 + mod.pairedModules.Length);
        mod.parentHealthShare = hpPercent;

        remainings.Remove(moduleInfo);

        for (int i = remainings.Count - 1; i >= 0; i--)
        {
            var remaining = remainings[i];
            // Locked modules keep their share: it is taken out of both totals and they are
            // excluded from rescaling.
            if (remaining.toggleLock.isOn)
            {
                sumRemainingHP -= remaining.module.parentHealthShare;
                remainingHPGroup -= remaining.module.parentHealthShare;
                remainings.Remove(remaining);
            }
        }

        for (int i = remainings.Count - 1; i >= 0; i--)
        {
            var remaining = remainings[i];
            // Partners are handled separately below, so they are removed from the rescale list.
            if (mod.pairedModules.Contains(remaining.module))
            {
                remainings.Remove(remaining);
            }
        }

        foreach (var paired in mod.pairedModules)
        {
            hpPercentage = paired.hp / paired.maxHp;
            paired.maxHp = mod.maxHp;
            paired.hp = hpPercentage * paired.maxHp;
            // Partners take the same maximum and the same share, clamped to [minDistH, maxDistH],
            // and each one uses up hpPercent of the budget.
            paired.parentHealthShare = Mathf.Clamp(hpPercent, minDistH, maxDistH);

            sumRemainingHP -= hpPercent;
        }

        foreach (var remaining in remainings)
        {
            // Each remaining module keeps its proportion of the old total. Example: four unpaired,
            // unlocked modules at 0.25, with the first set to 0.4, give a budget of 0.6 and a
            // divisor of 0.75. Each other module becomes 0.6 × 0.25 / 0.75 = 0.2, and the shares
            // again sum to 1.
            var newHpShare = Mathf.Clamp(sumRemainingHP * remaining.module.parentHealthShare / remainingHPGroup, minDistH, maxDistH);

            hpPercentage = remaining.module.hp / remaining.module.maxHp;
            remaining.module.maxHp = newHpShare * boss.maxHp;
            remaining.module.hp = hpPercentage * remaining.module.maxHp;
            remaining.module.parentHealthShare = newHpShare;
        }
    }

    public void OnExport()
    {
        if (ifExport != null)
        {
            // The JSON is also written to the log.
            ifExport.text = GetConfig();

            Debug.Log(ifExport.text);
        }
    }

    /// <summary>
    /// The output holds the hp, anim and bullet multipliers and a modules object keyed by each
    /// module's hierarchy path, holding its share under hp. Modules with the same path end up under
    /// one key.
    /// </summary>
    public string GetConfig()
    {
        var jsonObj = new LitJson.JsonData();
        jsonObj["hp"] = boss.healthMult;
        jsonObj["anim"] = boss.animSpeedMult;
        jsonObj["bullet"] = boss.bulletSpeedMult;
        jsonObj["modules"] = new LitJson.JsonData();

        foreach (var info in moduleInfos)
        {
            var path = info.GetPath();
            var mJsonObj = new LitJson.JsonData();
            jsonObj["modules"][path] = mJsonObj;
            mJsonObj["hp"] = info.module.parentHealthShare;
        }

        return jsonObj.ToJson();
    }
}
