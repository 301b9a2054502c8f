// Stand-in for Unity's built-in components (not the engine): plain data holders with the members the game's scripts use.
namespace UnityEngine
{
	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 position;
	}

	public class Collision2D { }
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
