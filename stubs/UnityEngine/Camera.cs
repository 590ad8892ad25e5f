// Stand-in for UnityEngine.Camera: an orthographic camera looking down +z; maps screen points
// (0,0 bottom-left) to world points and back.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public bool orthographic = true;

		/// <summary>
		/// Takes the first enabled camera on an active object; Unity's Camera.main also requires
		/// the MainCamera tag.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject g in Engine.objects) {
					if (!g.activeInHierarchy) {
						continue;
					}
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel {
			get { return 2f * orthographicSize / Screen.height; }
		}

		Vector3 ScreenToWorld(Vector3 screen) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (screen.x - Screen.width / 2f) * UnitsPerPixel,
				c.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, c.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f,
				(position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 w = ScreenToWorld(new Vector3(position.x, position.y, 0f));
			return new Ray(w);
		}
	}
}
