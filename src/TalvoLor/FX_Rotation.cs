/*
 * Turns by Speed degrees each physics step, so the rate follows the fixed timestep.
 */
using UnityEngine;

namespace TalvoLor
{
	public class FX_Rotation : MonoBehaviour
	{
		public Vector3 Speed = Vector3.up;

		private void Start()
		{
		}

		private void FixedUpdate()
		{
			base.transform.Rotate(Speed);
		}
	}
}
