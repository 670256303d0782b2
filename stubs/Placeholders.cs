// Stand-in for two outside namespaces that src files import with `using` but take nothing from
// (Unity's UI module and the Beebyte obfuscator's attributes): each only has to exist.
namespace UnityEngine.UI {
	internal class Placeholder { }
}

namespace Beebyte.Obfuscator {
	internal class Placeholder { }
}
