/*
 * Pooled object component that remembers its RecyclePool and hands itself back to it. Recycle
 * returns it through RecycleItem and RecycleTemp through the pool's RecycleTemp. Both do nothing
 * until SetPool has been called.
 */
using UnityEngine;

public class RecyclePoolItem : MonoBehaviour
{
	public string itemName;
	public ulong itemTag;
	[System.NonSerialized]
	public bool initialized = false;
	RecyclePool _pool;
	public void SetPool(RecyclePool pool){_pool = pool;}
	//이건 pool 에서만 호출할것
	public virtual void Recycle()
	{
		if(_pool){
			_pool.RecycleItem(this);
		}
	}
	public void SetActive(bool bActive)
	{
		gameObject.SetActive(bActive);
	}

	//임시로 destroy 되지않고 재사용됨
	public virtual void RecycleTemp()
	{
		if(_pool){
			_pool.RecycleTemp(this);
		}
	}
}
