// Stands in for the 3D markers asset: a marker that follows its target.
using UnityEngine;

namespace Marker3DOptions {
	public class Marker3D : MonoBehaviour {
		public Transform targetTransform;

		void LateUpdate() {
			if (targetTransform != null) transform.position = targetTransform.position;
		}
	}
}
