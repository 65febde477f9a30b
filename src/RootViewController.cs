/*
 * Marks a ViewController as the root by making isRoot return true.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class RootViewController : ViewController
{
    public override bool isRoot()
    {
        return true;
    }
}
