/*
 * One row of the boss edit panel for a single module. It labels the module, mirrors its HP share
 * into a slider, and forwards slider moves and lock toggles to the owning MGBossEdit_BossInfo,
 * which does the redistribution and range updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class MGBossEdit_ModuleInfo : MonoBehaviour
{
    public MGBossEdit_BossInfo bossInfo;
    public MGBaseModule module;
    public MGStickGUItoWorld sticker;
    public Toggle toggleLock;
    public Slider sliderHP;
    public Text txtInfo;
    public string mName;
    public string path;
    public float minHP = 0.01f;
    public float maxHP = 1;

    void Start()
    {
        // The label is the object name without "flash", in upper case.
        mName = module.name.Replace("flash", string.Empty).ToUpper();

        // An MGStickGUItoWorld is added only if none is assigned, and its target is always set to
        // this module.
        if (sticker == null)
        {
            sticker = gameObject.AddComponent<MGStickGUItoWorld>();
        }

        sticker.targetWorldObject = module.transform;
    }

    void Update()
    {
        if (module != null)
        {
            // Shows max HP without decimals and its percentage of the boss's max HP.
            txtInfo.text = "<color=#00ffff>" + mName + "</color>\nHP: " + module.maxHp.ToString("F0") + " (" + ((module.maxHp / module.parentBossController.maxHp) * 100).ToString("F1") + "%)";
            sliderHP.Set(module.parentHealthShare, false);
        }
    }

    public void OnToggleLock(bool val)
    {
        sliderHP.interactable = !val;

        // Locking or unlocking cascades to every partner row without firing their toggle
        // callbacks, so OnModuleLock runs only once, below.
        foreach (var mod in module.pairedModules)
        {
            foreach (var modInfo in bossInfo.moduleInfos)
            {
                if (modInfo.module == mod)
                {
                    modInfo.toggleLock.Set(val, false);
                    modInfo.sliderHP.interactable = !val;
                    break;
                }
            }
        }

        bossInfo.OnModuleLock();
    }

    public void OnSliderHPChange(float val)
    {
        // Values outside the range set by OnModuleLock are clamped and written back silently
        // before being applied.
        if (val < minHP || val > maxHP)
        {
            val = Mathf.Clamp(val, minHP, maxHP);
            sliderHP.Set(val, false);
        }

        SetHP(val);
    }

    public void SetHP(float percentage)
    {
        if (bossInfo != null)
        {
            bossInfo.SetModuleHP(this, percentage);
        }
    }

    public string GetPath()
    {
        // Built once and cached. The climb stops at the boss transform, whose name is still
        // prepended: a module Gun under Arm under Boss gives "Boss/Arm/Gun". With no boss
        // ancestor, it climbs to the root.
        if (string.IsNullOrEmpty(path))
        {
            path = module.name;

            var dTrans = module.transform;
            while (dTrans != bossInfo.boss.transform && dTrans.parent != null)
            {
                path = dTrans.parent.name + "/" + path;
                dTrans = dTrans.parent;
            }
        }

        return path;
    }
}
