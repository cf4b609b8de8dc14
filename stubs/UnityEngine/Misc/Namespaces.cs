// Stand-in for UnityEngine sub-namespaces that src/ only names in a using line and uses nothing from.
namespace UnityEngine.Rendering { }
namespace UnityEngine.Assertions { }
