/*
 * Selectable that holds an on/off state, shows a check mark object for it and raises
 * onValueChanged when it changes. With an IToggleGroup, each change goes through the group's
 * NotifyToggle, which decides the final state and calls back into SetValueWithoutGroup. Without a
 * group it sets itself directly. It registers with the group on enable, leaves it on disable, and
 * flips its state on a left click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class IToggle : Selectable, IPointerClickHandler
{
	[SerializeField]
	private GameObject checkMark;
	[SerializeField]
	private IToggleGroup group;
	public IToggleGroup GetGroup(){return group;}
	[SerializeField]
	protected bool _isOn = false;
	public bool isOn{
		get{return _isOn;}
		set{SetValue(value, true);}
	}
	public Toggle.ToggleEvent onValueChanged = new Toggle.ToggleEvent();
	public string UserStr;
	public int UserInt;
	[System.NonSerialized]
	public object UserObj;

    protected override void OnEnable()
    {
		base.OnEnable();
		if(group){
			group.RegistToggle(this);
		}else
		{
			SetValue(this._isOn, false);
		}
    }

	protected override void OnDisable()
	{
		base.OnDisable();
		if(group){
			group.RemoveToggle(this,false);
		}
	}

	/// <summary>
	/// Removing from the group clears the toggle if it is on. It is re-registered only while
	/// active, and the value is then applied through the group rules.
	/// </summary>
	public void ForceSet(bool _on, bool bNotify = true){
		if(_on != isOn){
			if(group){
				group.RemoveToggle(this, bNotify);
			}
			if(group && isActiveAndEnabled){
				group.RegistToggle(this);
			}
			SetValue(_on, bNotify);
		}
    }

	/// <summary>
	/// Bypasses the group's limits. The event fires only when the value really changed and bNotify
	/// is true.
	/// </summary>
	public void SetValueWithoutGroup(bool isOn, bool bNotify){
		bool on_change = _isOn != isOn;
		this._isOn = isOn;

		if(checkMark){
			checkMark.SetActive(_isOn);
		}

		if(on_change && bNotify){
			onValueChanged.Invoke(_isOn);
		}
	}

	public void SetValue(bool bOn, bool bNotify)
	{
		if(group){
			group.NotifyToggle(this, bOn, bNotify);
		}else
		{
			SetValueWithoutGroup(bOn, bNotify);
		}
	}

	private void InternalToggle()
	{
		SetValue(!_isOn, true);
	}

	public virtual void OnPointerClick(PointerEventData eventData)
	{
		if(eventData.button == PointerEventData.InputButton.Left)
			InternalToggle();
	}
}
