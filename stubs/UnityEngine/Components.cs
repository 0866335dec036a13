// Stand-in for the Unity engine: art, sound, colliders and bodies. Nothing is drawn, simulated or heard.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
        public Vector2 offset;
    }

    public class EdgeCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;

        /// <summary>Stands in for the speakers: prints the clip's name and the pitch on a line of its own.</summary>
        public void Play()
        {
            System.Console.WriteLine("Sound: {0} at pitch {1:0.00}", clip.name, pitch);
        }
    }
}
