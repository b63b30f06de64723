// Stand-in for the UnityScript namespaces that the converted scripts import; nothing in them is used.
namespace UnityScript { class Namespace { } }

namespace UnityScript.Lang { class Namespace { } }
