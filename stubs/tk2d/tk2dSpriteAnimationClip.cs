// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip: a named clip, looping or played once; no frames.
public class tk2dSpriteAnimationClip {
	public enum WrapMode {
		Loop,
		Once,
	}

	public string name;
	public WrapMode wrapMode = WrapMode.Loop;
}
