/*
 * Serializable enum of SDK targets, numbered in declaration order starting at zero.
 */
using System;

[Serializable]
public enum SDKType
{
    TAPTAP,
    UC_JY,
    APPLE,
    HUAWEI,
    VIVO,
    YSDK,
    MSDK,
    OPPOSDK,
    _360SDK,
    HYKB,
    Small7,
    TikTok,
    QuickSDK,
    QuickSDK_JHW,
    STEAM,
    QuickSDK_YM,
    QuickSDK_ZL,
    YunFeiYang
}
