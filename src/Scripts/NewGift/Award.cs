/*
 * A serializable data holder with four public string fields and no behavior.
 */
using System;

[Serializable]
public class Award
{
    public string Set1;
    public string Set2;
    public string Set3;
    public string Tit;
}
