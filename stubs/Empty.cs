// Stand-ins for Unity Ads (UnityEngine.Advertisements), Unity's event system (UnityEngine.EventSystems)
// and the DOTween library (DG.Tweening): src/ only has `using` lines for them.
namespace UnityEngine.Advertisements { }
namespace UnityEngine.EventSystems { }
namespace DG.Tweening { }
