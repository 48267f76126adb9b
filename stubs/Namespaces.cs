// Stand-ins for namespaces the scripts import but take no type from: Unity's audio mixer, networking
// and event system, and the standard assets' image effects.
namespace UnityEngine.Audio { }
namespace UnityEngine.Networking { }
namespace UnityEngine.EventSystems { }
namespace UnityStandardAssets.ImageEffects { }
