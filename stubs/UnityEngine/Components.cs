// Stand-in for the Unity engine's physics, drawing, sound and terrain components: they hold values
// only; nothing is simulated, drawn or heard. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Mass 1: a force adds force * 0.02 to the velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * 0.02f;
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>The host makes one for the other object of a contact.</summary>
    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;

        public static Terrain activeTerrain { get { return FindObjectOfType<Terrain>(); } }
    }

    /// <summary>Layer weights over a square alphamap, indexed [z, x, layer].</summary>
    public class TerrainData : Object
    {
        float[,,] alphamaps = new float[0, 0, 0];

        public Vector3 size;
        public int alphamapWidth { get { return alphamaps.GetLength(1); } }
        public int alphamapHeight { get { return alphamaps.GetLength(0); } }

        public int alphamapResolution
        {
            get { return alphamapWidth; }
            set { alphamaps = new float[value, value, alphamaps.GetLength(2)]; }
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            if (map.GetLength(2) != alphamaps.GetLength(2))
                alphamaps = new float[alphamapHeight, alphamapWidth, map.GetLength(2)];
            Copy(map, 0, 0, alphamaps, x, y, map.GetLength(1), map.GetLength(0));
        }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            float[,,] map = new float[height, width, alphamaps.GetLength(2)];
            Copy(alphamaps, x, y, map, 0, 0, width, height);
            return map;
        }

        /// <summary>One side is the alphamap, the other a map of its own at 0, 0.</summary>
        void Copy(float[,,] from, int fromX, int fromY, float[,,] to, int toX, int toY, int width, int height)
        {
            int mapX = fromX + toX, mapY = fromY + toY;
            if (mapX < 0 || mapY < 0 || width < 0 || height < 0 || mapX + width > alphamapWidth || mapY + height > alphamapHeight)
                throw new ArgumentException("The alphamap region lies outside the terrain's alphamap.");
            for (int z = 0; z < height; z++)
                for (int x = 0; x < width; x++)
                    for (int layer = 0; layer < alphamaps.GetLength(2); layer++)
                        to[toY + z, toX + x, layer] = from[fromY + z, fromX + x, layer];
        }
    }
}
