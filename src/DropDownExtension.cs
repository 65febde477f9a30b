/*
 * Replaces a dropdown's options with a string array, for both the UGUI Dropdown and the
 * TextMeshPro TMP_Dropdown.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DropDownExtension
{
    /// <summary>
    /// 清除下拉菜单的项并添加
    /// </summary>
    /// <param name="self"></param>
    /// <param name="options"></param>
    public static void SetOptions(this UnityEngine.UI.Dropdown self, string[] options)
    {
        // Unity's bool test skips null or destroyed dropdowns, and the old options are cleared
        // before the copy is added.
        if (self)
        {
            self.ClearOptions();
            self.AddOptions(new List<string>(options));
        }
    }

    public static void SetOptions(this TMPro.TMP_Dropdown self, string[] options)
    {
        if (self)
        {
            self.ClearOptions();
            self.AddOptions(new List<string>(options));
        }
    }
}
