// Stand-in for NGUI's UITexture: keeps the texture and shader it is given; no drawing.
using UnityEngine;

public class UITexture : UIWidget {
	[SerializeField] Texture mTexture;
	[SerializeField] Shader mShader;

	public Texture mainTexture {
		get { return mTexture; }
		set { mTexture = value; }
	}

	public Shader shader {
		get { return mShader; }
		set { mShader = value; }
	}
}
