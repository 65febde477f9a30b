/*
 * Serializable enum of three package kinds, numbered zero to two.
 */
using System;

[Serializable]
public enum PackageType
{
    GuaChu,
    BigHero,
    CombatForGeneral
}
