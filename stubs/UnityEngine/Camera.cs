// Stands in for Unity's Camera: the main camera and a plain perspective projection over the screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
				return null;
			}
		}

		float aspect { get { return Screen.height > 0 ? Screen.width / (float)Screen.height : 1f; } }
		float HalfHeight { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Camera space: x right, y up, z forward, in units of the distance along the view direction.
		Vector3 ScreenToCamera(Vector3 p)
		{
			float h = HalfHeight;
			return new Vector3((p.x / Screen.width * 2f - 1f) * h * aspect, (p.y / Screen.height * 2f - 1f) * h, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * ScreenToCamera(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (ScreenToCamera(position) * position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight, z = Math.Abs(c.z) < 1e-6f ? 1e-6f : c.z;
			return new Vector3((c.x / (z * h * aspect) + 1f) * 0.5f, (c.y / (z * h) + 1f) * 0.5f, c.z);
		}
	}
}
