/*
 * Serializable struct pairing a string key with an integer type code, both as Unity-serialized
 * fields.
 */
using System;
using UnityEngine;

[Serializable]
public struct RuntimeProperty
{
    [SerializeField]
    public string key;
    [SerializeField]
    public int type;
}
