/*
 * A pool that fills itself by instantiating prefabs in rotation. It creates an item on demand when
 * the pool is empty.
 */
using UnityEngine;

public class InstancePool:Pool {

		public GameObject[] prefabs;
		int spawnedPrefabNum;
		int prefabCount;

		public override void Init(int size) {
			if (anchor == null) {
				anchor = base.transform;
			}

			poolItems.Capacity = size;
			prefabCount = prefabs.Length;
			// Items are created only up to the requested size. Existing entries count toward it,
			// and InitItems then re-binds every item to this pool.
			for (int i = poolItems.Count; i < size; i++) {
				CreateItem();
			}
			InitItems();
		}

		public override void Init() {
			prefabCount = prefabs.Length;
			base.Init();
		}

		void CreateItem() {
			GameObject newGo = Instantiate(prefabs[spawnedPrefabNum]) as GameObject;
			PoolItem pi = newGo.GetComponent<PoolItem>();
			pi.Init(this);
			poolItems.Add(pi);
			newGo.transform.parent = anchor;
			++spawnedPrefabNum;
			// The prefab index wraps around. With 3 prefabs and 5 items, the prefabs used are 0,
			// 1, 2, 0, 1.
			if (spawnedPrefabNum >= prefabCount) {
				spawnedPrefabNum = 0;
			}
		}

		public override T GetRandomItem<T>() {
			if (poolItems.Count == 0) {
				CreateItem();
			}
			return base.GetRandomItem<T>();
		}

		public override T GetItem<T>(int slot = 0) {
			if (poolItems.Count == 0) {
				CreateItem();
			}

			// Unlike the base class, an out-of-range slot falls back to slot 0 instead of
			// returning null.
			if (poolItems.Count <= slot) {
					return poolItems.Pop(0) as T;
			}
			return poolItems.Pop(slot) as T;
		}

}
