/*
 * A serializable holder for four sprites: a default and three numbered alternatives.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinSpaceShip
{
    public Sprite defaultSkin;
    public Sprite Skin1;
    public Sprite Skin2;
    public Sprite Skin3;
}
