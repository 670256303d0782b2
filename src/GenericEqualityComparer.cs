/*
 * Builds an equality comparer from delegates, so hashed collections can use custom equality
 * without a dedicated comparer class.
 */
using System;
using System.Collections.Generic;

public class GenericEqualityComparer<T>:IEqualityComparer<T> {

	Func<T, T, bool> _comparer;
	Func<T, int> _hashCodeEvaluator;

	public GenericEqualityComparer(Func<T, T, bool> comparer) {
		_comparer = comparer;
	}

	public GenericEqualityComparer(Func<T, T, bool> comparer, Func<T, int> hashCodeEvaluator) {
		_comparer = comparer;
		_hashCodeEvaluator = hashCodeEvaluator;
	}

	public bool Equals(T x, T y) {
		return _comparer(x, y);
	}

	public int GetHashCode(T obj) {
		if (obj == null) {
			throw new ArgumentNullException("obj");
		}
		// With no hash delegate, every non-null item hashes to 0, so all items share one bucket
		// and only the equality delegate tells them apart.
		if (_hashCodeEvaluator == null) {
			return 0;
		}
		return _hashCodeEvaluator(obj);
	}
}
