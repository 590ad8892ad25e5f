// Stand-in for UnityEngine.Resources: returns the asset the host registered under a path.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object o;
			if (assets.TryGetValue(path, out o) && o) {
				return o;
			}
			return null;
		}
	}
}
