/*
 * Base class for pooled objects, which remember their pool and return themselves to it on Remove.
 */
using UnityEngine;

public class PoolItem:MonoBehaviour {

	Pool pool;
	public virtual void Init(Pool pool) {
		this.pool = pool;
	}

	public virtual void Reset() {
	}

	public virtual void Remove() {
		// Pending Invoke calls are cancelled first so they do not fire while the item sits in the
		// pool. Remove needs Init to have set the pool.
		CancelInvoke();
		pool.PlaceItem(this);
	}

}
