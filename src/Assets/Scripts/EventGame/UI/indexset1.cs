/*
 * Serializable pair of integers: an index and a data value.
 */
using System;

[Serializable]
public struct indexset1
{
    public int index;
    public int data;
}
