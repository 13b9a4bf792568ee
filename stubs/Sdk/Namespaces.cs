// Stand-ins for the namespaces that src only names in using directives (Unity IAP, scene management and
// networking, and vendor SDK namespaces): nothing is used from them. A namespace reaches another assembly only
// through a type in it, so each holds one internal placeholder type.
namespace UnityEngine.Purchasing { internal static class NamespacePlaceholder { } }
namespace UnityEngine.SceneManagement { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Networking { internal static class NamespacePlaceholder { } }
namespace UnityWeb.Succubus { internal static class NamespacePlaceholder { } }
namespace NorvarioPlugin { internal static class NamespacePlaceholder { } }
namespace AssetBundles { internal static class NamespacePlaceholder { } }
