/*
 * Declares TipViewCtrl as a ViewController subclass with no members of its own, so it behaves as
 * its base does.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipViewCtrl : ViewController
{

}
