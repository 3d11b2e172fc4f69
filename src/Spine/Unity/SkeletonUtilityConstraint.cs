/*
 * Base for constraints on a Spine bone. Enabling finds the SkeletonUtilityBone on the same object
 * and the nearest SkeletonUtility up the hierarchy, then registers with it. Disabling unregisters,
 * so DoUpdate only runs through the utility while the component is enabled.
 */
using UnityEngine;

namespace Spine.Unity
{
	[RequireComponent(typeof(SkeletonUtilityBone))]
	[ExecuteInEditMode]
	public abstract class SkeletonUtilityConstraint : MonoBehaviour
	{
		protected SkeletonUtilityBone utilBone;
		protected SkeletonUtility skeletonUtility;

		public abstract void DoUpdate();

		protected virtual void OnEnable()
		{
			this.utilBone = base.GetComponent<SkeletonUtilityBone>();
			this.skeletonUtility = base.transform.GetComponentInParent<SkeletonUtility>();
			this.skeletonUtility.RegisterConstraint(this);
		}

		protected virtual void OnDisable()
		{
			this.skeletonUtility.UnregisterConstraint(this);
		}
	}
}
