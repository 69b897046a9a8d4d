/*
 * Shows or hides the hit boxes of every module in the modules array, one call per module.
 */
using UnityEngine;

public class MGModuleGroup : MonoBehaviour {
    public MGBaseModule[] modules;

    public void HideAllHitBoxes() {
        foreach (MGBaseModule module in modules) {
            module.ShowHitBox(false);
        }
    }

    public void ShowAllHitBoxes() {
        foreach (MGBaseModule module in modules) {
            module.ShowHitBox(true);
        }
    }
}
