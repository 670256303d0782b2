namespace MIVEFEN.Other.Info {
	// Loader.cs imports this namespace but uses nothing from it; the class only makes the namespace exist.
	internal class Placeholder {
	}
}
