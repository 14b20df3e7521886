// Stands in for Unity's Camera: the main camera and a plain perspective (or orthographic, as NGUI's) projection over the screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		// An orthographic camera (NGUI's) maps the screen onto a box of half height orthographicSize.
		public bool orthographic;
		public float orthographicSize = 5f;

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
			if (orthographic) return new Ray(ScreenToWorldPoint(position), transform.forward);
			return new Ray(transform.position, transform.rotation * ScreenToCamera(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = !orthographic ? ScreenToCamera(position) * position.z : new Vector3(
				(position.x / Screen.width * 2f - 1f) * orthographicSize * aspect, (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
			return transform.position + transform.rotation * c;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight, z = Math.Abs(c.z) < 1e-6f ? 1e-6f : c.z;
			return new Vector3((c.x / (z * h * aspect) + 1f) * 0.5f, (c.y / (z * h) + 1f) * 0.5f, c.z);
		}
	}
}
