/*
 * Serializable name and GameObject pair, editable in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class FullLiveOps
{
    public string _name;
    public GameObject _obj;
}
