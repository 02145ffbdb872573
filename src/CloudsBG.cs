using UnityEngine;

public class CloudsBG : MonoBehaviour
{

		// Parallax scrolling script that should be assigned to a layer that is to
		// be scrolled in parallax. It applies the parallax scrolling to the sprite's
		// uv map, assuming the gameobject with this component has the Renderer component
		// (e.g. MeshRenderer), and that the renderer uses a material that has the
		// standard variable _MainTex, which the Unity standard shaders use

		// Rate and direction of UV animation
		public Vector2 uvAnimationRate = new Vector2 (1.0f, 0.0f);

		// Texture name ot manipulate
		// Unity includes as standard shader property names _MainTex, _Cube, _BumpMap
		// _DecalTex. Use those names to refer to the primary texture (if it exists)
		// to the standard cube maps, any normal maps, or detail (second pass) textures
		public string textureName = "_MainTex";

		// "private" variable
		Vector2 uvOffset = Vector2.zero;
	
		public float cloudSpeed = .03f;

		float _red = 1f;
		float _green = 1f;
		float _blue = 1f;
	
	public int materialIndex = 0;

		void Start ()
		{
		// This overrides any inspector value of cloudSpeed.
		cloudSpeed = .009f;
		}

		void LateUpdate ()
		{
				// The offset accumulates without wrapping. For example, a rate of (1,0) at 0.009
				// moves the UV by -0.009 per second.
				uvOffset -= (uvAnimationRate * Time.deltaTime) * cloudSpeed;
				if (renderer.enabled) {
						renderer.materials [materialIndex].SetTextureOffset (textureName, uvOffset);
				}
		}

	bool _dead;
	
	void Update()
	{
		// Red stays at 1 while green and blue decay, so the tint drifts toward red until
		// reset_color restores white.
		if(_dead)
		{
			_green = Mathf.Lerp(_green,0f,Time.deltaTime*.5f);
			_blue = Mathf.Lerp(_blue,0f,Time.deltaTime*.5f);
			// The material's shader must expose "_echoRGBA".
			renderer.material.SetColor("_echoRGBA",new Color(_red,_green,_blue,1f));
		}
	}

	public void dead_red()
	{	
		_dead = true;
	}

	public void reset_color()
	{
		_dead = false;
		_green = 1f;
		_red = 1f;
		_blue = 1f;
		renderer.material.SetColor ("_echoRGBA", Color.white);
	}
}
