/*
 * Plain stand-in for the Unity engine: renderers, textures, lights, sound and particles. Nothing
 * is drawn or played; each keeps the state that the host prints.
 */
namespace UnityEngine {

public class Texture : Object {
	public int width, height;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public struct WebCamDevice {
	public string name { get; internal set; }
	public bool isFrontFacing { get; internal set; }
}

public class WebCamTexture : Texture {
	public bool isPlaying { get; private set; }

	// The phone's one camera, on its back.
	public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Back Camera", isFrontFacing = false } }; } }

	public WebCamTexture(string deviceName) { name = deviceName; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class Material : Object {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material[] materials = { new Material() };

	public Material material { get { return materials[0]; } }

	// A copied renderer gets materials of its own.
	internal void CopyMaterials() {
		for (int i = 0; i < materials.Length; i++) {
			materials[i] = new Material { name = materials[i].name, mainTexture = materials[i].mainTexture };
		}
	}
}

public class Light : Behaviour {
	public Color color = Color.white;
}

public class AudioClip : Object {
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class ParticleSystem : Component {
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
}
}
