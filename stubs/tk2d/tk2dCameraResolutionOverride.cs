// Stand-in for 2D Toolkit's tk2dCameraResolutionOverride: one resolution rule for a tk2dCamera (data only).
[System.Serializable]
public class tk2dCameraResolutionOverride {
	public enum AutoScaleMode {
		None,
		FitWidth,
		FitHeight,
		StretchToFit,
	}

	public enum FitMode {
		Constant,
		Center,
	}

	public string name;
	public int width;
	public int height;
	public AutoScaleMode autoScaleMode = AutoScaleMode.None;
	public FitMode fitMode = FitMode.Constant;
}
