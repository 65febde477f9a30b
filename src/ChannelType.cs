/*
 * Serializable channel enum with none at zero and five numbered entries, _1 to _5.
 */
using System;

[Serializable]
public enum ChannelType
{
    none = 0,
    _1 = 1,
    _2 = 2,
    _3 = 3,
    _4 = 4,
    _5 = 5
}
