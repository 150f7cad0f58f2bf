// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, cameras and other display holders (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holders for display state that draw nothing. Renderers keep only a copy of the colours set
    /// through a property block.
    /// </summary>
    public class Renderer : Component
    {
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block.colors = new Dictionary<string, Color>(properties.colors);
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.colors = new Dictionary<string, Color>(block.colors);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public float startWidth { get; private set; } = 1f;

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length)
            {
                System.Array.Resize(ref positions, index + 1);
            }
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        public void SetWidth(float start, float end)
        {
            // The end width is ignored, though Unity keeps it as endWidth.
            startWidth = start;
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void AddColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            colors.TryGetValue(name, out value);
            return value;
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public enum MeshTopology
    {
        Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5
    }

    public class Mesh : Object
    {
        readonly List<int[]> indices = new List<int[]> { new int[0] };
        readonly List<MeshTopology> topologies = new List<MeshTopology> { MeshTopology.Triangles };

        public Vector3[] vertices = new Vector3[0];

        // The triangles of submesh 0 (none once it holds another topology).
        public int[] triangles
        {
            get { return topologies[0] == MeshTopology.Triangles ? (int[])indices[0].Clone() : new int[0]; }
            set { SetIndices(value, MeshTopology.Triangles, 0); }
        }

        // A separate mesh with the same vertices and submeshes (what instantiating a mesh asset gives).
        internal Mesh Copy()
        {
            var copy = new Mesh { name = name, vertices = (Vector3[])vertices.Clone() };
            for (int i = 0; i < indices.Count; i++)
            {
                copy.SetIndices(indices[i], topologies[i], i);
            }
            return copy;
        }

        public MeshTopology GetTopology(int submesh)
        {
            return topologies[submesh];
        }

        public int[] GetIndices(int submesh)
        {
            return (int[])indices[submesh].Clone();
        }

        public void SetIndices(int[] newIndices, MeshTopology topology, int submesh)
        {
            // Grows the submesh list as needed, where Unity rejects a submesh index not covered by
            // subMeshCount.
            while (indices.Count <= submesh)
            {
                indices.Add(new int[0]);
                topologies.Add(MeshTopology.Triangles);
            }
            indices[submesh] = (int[])newIndices.Clone();
            topologies[submesh] = topology;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
    }

    public static class StaticBatchingUtility
    {
        // No-op: batching is the renderer's work and nothing is rendered here.
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }
}
