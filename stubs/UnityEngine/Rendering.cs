// Stand-in for the engine's rendering side: cameras, renderers with their materials, quality level.
// Nothing is drawn.
using System.Linq;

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

        public bool enabled { get; set; } = true;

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
            set
            {
                ownMaterial = value;
                if (!(value is null))
                {
                    value.owner = this;
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        Matrix4x4? customProjection;

        public float fieldOfView { get; set; } = 60f;

        public Matrix4x4 projectionMatrix
        {
            get { return customProjection ?? Matrix4x4.Perspective(fieldOfView, 16f / 9f, 0.3f, 1000f); }
            set { customProjection = value; }
        }

        public static Camera main
        {
            get
            {
                return Engine.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.isActiveAndEnabled && c.tag == "MainCamera");
            }
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = index;
        }
    }
}
