/*
 * Serializable enum of five language choices, from chineseS at zero to Japanese at four.
 */
using System;

[Serializable]
public enum LanguageType
{
    chineseS = 0,
    chineseT = 1,
    English = 2,
    Korean = 3,
    Japanese = 4
}
