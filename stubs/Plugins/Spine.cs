// Stand-in for the spine-unity runtime's SkeletonUtility and SkeletonUtilityBone: the utility keeps
// the constraints registered with it. (The constraint base itself, SkeletonUtilityConstraint, is a
// copy in the game's scripts, which this assembly cannot see, so the list holds MonoBehaviours.)
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonUtility : MonoBehaviour
    {
        public readonly List<MonoBehaviour> constraints = new List<MonoBehaviour>();

        public void RegisterConstraint(MonoBehaviour constraint) => constraints.Add(constraint);

        public void UnregisterConstraint(MonoBehaviour constraint) => constraints.Remove(constraint);
    }

    public class SkeletonUtilityBone : MonoBehaviour { }
}
