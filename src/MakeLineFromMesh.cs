/*
 * Turns this object's triangle mesh into a wireframe by replacing submesh 0's indices with line
 * segments along every triangle edge. Start takes the mesh from a MeshFilter or a
 * SkinnedMeshRenderer and gives up if neither has one; SetLineColor tints the lines per renderer.
 */
using UnityEngine;

public class MakeLineFromMesh : MonoBehaviour
{
    MeshFilter meshFilter;

    Vector3[] vertices;
    int[] triangles;

    void Start()
    {
        meshFilter = GetComponent<MeshFilter>();

        Mesh mesh;
        if (meshFilter != null)
        {

            if (meshFilter.mesh == null)
            {
                return;
            }
            mesh = meshFilter.mesh;
        }
        else {
            var smr = this.GetComponent<SkinnedMeshRenderer>();
            if (smr != null && smr.sharedMesh != null)
            {
                // A copy, so other users of the shared mesh asset keep their triangles.
                mesh = Instantiate(smr.sharedMesh);
                smr.sharedMesh = mesh;
            }
            else {
                return;
            }
        }

        // Triangles are read before SetIndices replaces them with lines.
        triangles = mesh.triangles;
        mesh.SetIndices(MakeIndices(), MeshTopology.Lines, 0);
    }

    void Update()
    {
    }
    
    int[] MakeIndices()
    {
        // Each triangle's three indices become three two-index edges, so the output is twice as
        // long: {0,1,2} becomes {0,1,1,2,2,0}.
        int[] rawIndices = new int[triangles.Length * 2];

        int index = 0;
        for (int i = 0; i < triangles.Length; i += 3)
        {
            rawIndices[index++] = triangles[i];
            rawIndices[index++] = triangles[i + 1];

            rawIndices[index++] = triangles[i + 1];
            rawIndices[index++] = triangles[i + 2];

            rawIndices[index++] = triangles[i + 2];
            rawIndices[index++] = triangles[i];
        }
        return rawIndices;
    }
    
    public void SetLineColor( Color color ){
        // A property block overrides _Color on this renderer only, leaving the shared material
        // untouched.
        var prop = new MaterialPropertyBlock();
        prop.AddColor("_Color", color);
        GetComponent<Renderer>().SetPropertyBlock(prop);
    }
}
