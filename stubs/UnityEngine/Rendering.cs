// Stand-in for the engine's rendering side: cameras, renderers with their materials, quality level.
// Nothing is drawn.

namespace UnityEngine
{
    public class Material : Object
    {
        [System.NonSerialized]
        internal Renderer owner;

        public Color color { get; set; } = Color.white;

        public Material()
        {
            name = "Default-Material";
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        // Each renderer gets its own material: made on first use, or copied from a shared one.
        public Material material
        {
            get
            {
                if (ownMaterial is null)
                {
                    ownMaterial = new Material { owner = this };
                }
                else if (!ReferenceEquals(ownMaterial.owner, this))
                {
                    ownMaterial = new Material(ownMaterial) { owner = this, name = ownMaterial.name + " (Instance)" };
                }
                return ownMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        Matrix4x4? customProjection;

        /// <summary>
        /// The field of view stays 60 and the projection's aspect is fixed at 16:9 here. In Unity
        /// the field of view can be set and the aspect follows the screen or render target.
        /// </summary>
        public float fieldOfView { get; } = 60f;

        public Matrix4x4 projectionMatrix
        {
            get { return customProjection ?? Matrix4x4.Perspective(fieldOfView, 16f / 9f, 0.3f, 1000f); }
            set { customProjection = value; }
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
        }
    }
}
