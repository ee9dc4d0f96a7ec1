// Stand-in for the CAD platform's .NET API and the host's graphics and library assemblies. 011's list views
// import these namespaces but use no member of them; a namespace is only seen in a referenced assembly when it
// holds a type, so each gets one empty internal class.
namespace Bricscad.ApplicationServices { internal static class Namespace { } }
namespace Teigha.DatabaseServices { internal static class Namespace { } }
namespace Teigha.Runtime { internal static class Namespace { } }
namespace HostMgd.EditorInput { internal static class Namespace { } }
namespace weldavik.CAD.Graphics { internal static class Namespace { } }
namespace WELDAVIK.Lib { internal static class Namespace { } }
