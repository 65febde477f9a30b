/*
 * Serializable enum of three purchase kinds, numbered zero to two.
 */
using System;

[Serializable]
public enum PurchaseType
{
    GuaChu,
    GuaChu_MaJia,
    BigHero
}
