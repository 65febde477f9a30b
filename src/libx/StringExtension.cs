/*
 * Converts strings to numbers through TryParse, and tests whether a string contains characters
 * outside an allowed set.
 */
using System.Text.RegularExpressions;

namespace libx {
public static class StringExtension {
    public static int IntValue(this string s) {
        int val;
        // A failed parse and the text "0" both return 0, so callers cannot tell the two apart.
        if (int.TryParse(s, out val))
            return val;
        
        return 0;
    }

    public static uint UIntValue(this string s) {
        uint val;
        if (uint.TryParse(s, out val))
            return val;
        
        return 0;
    }

    public static long Int64Value(this string s) {
        long val;
        if (long.TryParse(s, out val))
            return val;

        return 0;
    }
    
    public static bool HasOtherStr(string str)
    {
        // Allows CJK ideographs U+4E00 to U+9FA5, ASCII letters and digits, so "ab_1" returns
        // true. An empty string also returns true, because + needs at least one character.
        Regex reg = new Regex("^[\u4E00-\u9FA5A-Za-z0-9]+$");  
        Match chkFm = reg.Match(str);  
        if (chkFm.Success)  
        {  
            return false;  
        }  
        else  
        {  
            return true;  
        } 
    }
}
}
