/*
 * Delegate types taking none, two or three arguments, fired null-safely through Fire() extensions.
 */
namespace EventExtensions {
	public delegate void EventDelegate();
	public delegate void EventDelegate<A, B>(A a, B b);
	public delegate void EventDelegate<A, B, C>(A a, B b, C c);
}
