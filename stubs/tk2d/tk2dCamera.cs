// Stand-in for 2D Toolkit's tk2dCamera: keeps the native resolution and overrides the game sets;
// no projection is computed.
using UnityEngine;

public class tk2dCamera : MonoBehaviour {
	public int nativeResolutionWidth = 960;
	public int nativeResolutionHeight = 640;
	public tk2dCameraResolutionOverride[] resolutionOverride = new tk2dCameraResolutionOverride[0];
}
