// Stand-in for the CAD host's bridge API: the namespace weldavik.bridge.cmc, which 033 imports but uses no member
// of (its nodes are definition.Node); a namespace is only seen in a referenced assembly when it holds a type.
namespace weldavik.bridge.cmc { internal static class Namespace { } }
