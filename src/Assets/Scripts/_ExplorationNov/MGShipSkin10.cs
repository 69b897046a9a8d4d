/*
 * Extends the ship skin with the parts specific to this ship. In Awake, after the base setup, it
 * passes its laser line renderers and muzzle and impact particles to the Player. It passes its
 * skill object, animator and balls to the Ship10Controller. Each handoff happens only when that
 * target is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class MGShipSkin10 : MGShipSkin
{
    public Player player;
    public Ship10Controller ship10ctrl;
    public GameObject skillShip10;
    public Animator animShip10;
    public GameObject[] ballShip10;
    public LineRenderer lazeMainLeft10;
    public LineRenderer lazeMainRight10;
    public LineRenderer lazeVienLeft10;
    public LineRenderer lazeVienRight10;
    public ParticleSystem[] psLaserMuzzle10;
    public ParticleSystem[] psLaserImpact10;

    protected override void Awake()
    {
        base.Awake();
        SetSkinProps();
    }

    public void SetSkinProps()
    {
        if (player != null)
        {
            player.lazeMainLeft10 = lazeMainLeft10;
            player.lazeMainRight10 = lazeMainRight10;
            player.psLaserMuzzle10 = psLaserMuzzle10;
            player.psLaserImpact10 = psLaserImpact10;
        }

        if (ship10ctrl != null)
        {
            ship10ctrl.skillShip10 = skillShip10;
            ship10ctrl.animShip10 = animShip10;
            ship10ctrl.ballShip10 = ballShip10;
        }
    }
}
