/*
 * Keeps a list of reusable items parented under an anchor transform. Callers take items out with
 * GetItem or GetRandomItem, and items come back through PlaceItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool:MonoBehaviour {

		protected Transform anchor ;

		public List<PoolItem> poolItems ;
		public int Size { get { return poolItems.Count ; } }

		public virtual void Init() {
			if (anchor == null) {
				anchor = base.transform;
			}
			InitItems();
		}

		/// <summary>
		/// This only reserves list capacity. It creates no items, so the pool still holds only what
		/// was already assigned.
		/// </summary>
		public virtual void Init(int size) {

			poolItems.Capacity = size;
			Init();
		}	

		public void InitItems() {
			foreach (PoolItem p in poolItems ) {
				p.Init (this);
			}
		}

		public virtual T GetRandomItem<T>() where T : PoolItem {
			  return poolItems.PopRandom() as T;
		}
	
		public virtual T GetItem<T>(int slot = 0) where T : PoolItem {

			// An out-of-range slot returns null instead of throwing, so an empty pool yields null.
			if (poolItems.Count <= slot) {
				return null;
			}
			return poolItems.Pop(slot) as T;
		}

		public virtual T PeekItem<T>(int slot = 0) where T : PoolItem {

			if (poolItems.Count <= slot) {
				return null;
			}
			return poolItems[slot] as T;
		}

		public void PlaceItem(PoolItem poolItem) {
			poolItems.Add(poolItem);
			// Returned items are reset and re-parented under the anchor, which makes them ready
			// for the next take.
			poolItem.Reset();
			poolItem.transform.parent = anchor;
		}
	
}
