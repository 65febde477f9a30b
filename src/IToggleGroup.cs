/*
 * Coordinates IToggle components so that at most _MaxSelCot are on and, unless allowAllOff is set,
 * at least one stays on. Toggles register on enable and leave on disable. Their change requests
 * arrive in NotifyToggle, which applies the limits and writes through SetToggleValue, which also
 * raises onValueChanged. SelectCot is recounted from the list on every read. Lookups and
 * selections by UserInt, UserStr or UserObj search the registered toggles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
public class IToggleGroup : MonoBehaviour {
	//if false, at least one must be selected
	[SerializeField]
	public bool allowAllOff;
	[SerializeField]
	[Range(1,999)]
	private int _MaxSelCot = 1;
	public int MaxSelCot{
		set{ _MaxSelCot = value;}
	}
	public class IToggleGroupEvent:UnityEvent<IToggle>{}
 	public IToggleGroupEvent onValueChanged = new IToggleGroupEvent {};
	public UnityEvent triggerMax = new UnityEvent();

	public List<IToggle> Toggles{ get; protected set; } = new List<IToggle>();

    private void Awake() {
		// If no toggle is on and all-off is not allowed, the first registered toggle is switched
		// on with notification.
		if(!allowAllOff && SelectCot == 0)
		{
			if(Toggles.Count>0)
				SetToggleValue(Toggles[0], true, true);
		}
    }

	public virtual void RegistToggle(IToggle toggle){
		if(!Toggles.Contains(toggle)){
			Toggles.Add(toggle);
		}
		var isOn = toggle.isOn;
		// The toggle is already in the list, so SelectCot includes it, and subtracting one counts
		// the others. With a limit of 1 and another toggle on, SelectCot is 2 and 2 - 1 >= 1, so
		// this one is forced off.
		if(isOn && SelectCot - 1 >= _MaxSelCot){
			isOn = false;
		}
		SetToggleValue(toggle, isOn, false);
	}

	public virtual void RemoveToggle(IToggle toggle, bool notify = false)
	{
		Toggles.Remove(toggle);
		if(toggle.isOn){
			toggle.SetValueWithoutGroup(false, notify);
		}
	}

	public virtual void NotifyToggle(IToggle toggle, bool isOn, bool bNotify)
	{
		if(toggle.isOn != isOn){
            bool bMax = isOn && SelectCot >= _MaxSelCot;
            // With a limit of 1, turning a toggle on while another is on first switches the other
            // off, so the selection moves rather than being refused.
            if(_MaxSelCot == 1 && bMax)
            {
                SetToggleValue(GetOnToggle(), false, bNotify);
            }

            // Turning on succeeds only while the count is under the limit: with a limit of 3 and 3
            // on, it stays off. Turning off is refused for the last on toggle when allowAllOff is
            // false. SelectCot 1 gives 1 - 1 >= 1 false, so on stays true.
            bool on = isOn ? (SelectCot < _MaxSelCot) : !(allowAllOff || SelectCot - 1 >= 1);

			SetToggleValue(toggle, on, bNotify);

			// Fires whenever an on request met the limit, including the limit-1 case where the
			// selection moved.
			if(bMax)triggerMax.Invoke();
		}
	}

    public int SelectCot{
        get{
            int cot = 0;
            foreach (var v in Toggles)
            {
                if (v.isOn)
                {
                    cot++;
                }
            }
            return cot;
        }
    }

	public void SelectUserInt(int value, bool bNotify = false){
		var t = Toggles.Find((tog) => { return tog.UserInt == value;});
		if(t){
			// Clearing the toggle silently first means NotifyToggle sees a change and raises
			// events even if it was already on.
			if(bNotify){
				t.SetValueWithoutGroup(false, false);
			}
			NotifyToggle(t, true, bNotify);
		}
	}

	public void SelectUserString(string value, bool bNotify = false){
		var t = Toggles.Find((tog) => { return tog.UserStr == value;});
		if(t){
			if(bNotify){
				t.SetValueWithoutGroup(false, false);
			}
			NotifyToggle(t, true, bNotify);
		}
	}

	public void SelectUserObj(object value, bool bNotify = false){
		var t = Toggles.Find((tog) => { return tog.UserObj == value;});
		if(t){
			if(bNotify){
				t.SetValueWithoutGroup(false, false);
			}
			NotifyToggle(t, true, bNotify);
		}
	}

	public IToggle FindIToggleByUserInt(int value){
		return Toggles.Find((tog) => { return tog.UserInt == value;});
	}

	public IToggle FindIToggleByUserString(string value){
		return Toggles.Find((tog) => { return tog.UserStr == value;});
	}

	public IToggle FindIToggleByUserObj(object value){
		return Toggles.Find((tog) => { return tog.UserObj == value;});
	}

	public IToggle GetOnToggle(){
		foreach(var v in Toggles){
			if(v.isOn){
				return v;
			}
		}
		return null;
	}

	public List<IToggle> GetOnToggles(){
		var _list = new List<IToggle>();
		foreach(var v in Toggles){
			if(v.isOn){
				_list.Add(v);
			}
		}
		return _list;
	}

	//allow All Off인경우에만 Off가능 하지 않으면 Off안됨
	public bool OffAllToggles(bool bNotify)
	{
		// Toggles are turned off only when allowAllOff is set. The returned flag tells the caller
		// whether anything was allowed.
		if(allowAllOff){
			var list = GetOnToggles();
			if(list.Count>0){
				foreach(var v in list){
					SetToggleValue(v, false, bNotify);
				}
			}
		}
		return allowAllOff;
	}

	protected virtual void SetToggleValue(IToggle toggle, bool value, bool bNotify)
	{
		if(toggle){
			// Null toggles are ignored. The group event is raised only when the value changed and
			// bNotify is set.
			var changed = value != toggle.isOn;

			toggle.SetValueWithoutGroup(value, bNotify);

			if(changed && bNotify){
				onValueChanged?.Invoke(toggle);
			}
		}
	}
}
