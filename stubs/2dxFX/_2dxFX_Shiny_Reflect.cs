// Stand-in for 2DxFX's _2dxFX_Shiny_Reflect sprite effect: a component that is switched on and off; nothing is drawn.
using UnityEngine;

public class _2dxFX_Shiny_Reflect : MonoBehaviour
{
}
