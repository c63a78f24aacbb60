// Stand-ins for namespaces the game imports but takes nothing from: Unity's social platforms
// API and the Carcolider plug-in.
namespace UnityEngine.SocialPlatforms { class Placeholder { } }
namespace Carcolider { class Placeholder { } }
