/*
 * Scrolls a mesh's UVs along v over time to animate flowing water, and draws a small gizmo sphere
 * at each vertex in the editor.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class Waterflow : MonoBehaviour
{
    public int numSegment = 0;
    [HideInInspector]
    public Vector3[] vertices;
    [HideInInspector]
    public Vector2[] uvs;
    Vector2[] uvTemps;
    public float coverUV;
    public float uvSpeed;
    float vCoordinate;
    MeshFilter meshFilter;
    // Use this for initialization
    void Start()
    {

        meshFilter = GetComponent<MeshFilter>();
        vCoordinate = 0;
        // Holds two UVs per segment, so uvs must have at least numSegment * 2 entries.
        uvTemps = new Vector2[numSegment * 2];
    }

    // Update is called once per frame
    void Update()
    {
        // The offset grows by uvSpeed times the frame time; at uvSpeed 0.5 and 60 fps that is
        // about 0.0083 per frame. Each frame it is added to the v of every base UV.
        vCoordinate += uvSpeed * Time.deltaTime;
        for (int i = 0; i < numSegment; i++)
        {
            uvTemps[i * 2] = new Vector2(uvs[i * 2].x, uvs[i * 2].y + vCoordinate);
            uvTemps[i * 2 + 1] = new Vector2(uvs[i * 2 + 1].x, uvs[i * 2 + 1].y + vCoordinate);
        }
        // Assigning through mesh rather than sharedMesh works on this renderer's own mesh
        // instance.
        meshFilter.mesh.uv = uvTemps;
    }
    void OnDrawGizmos()
    {
        Mesh mesh = GetComponent<MeshFilter>().sharedMesh;
        Gizmos.color = Color.black;

        // Draws a black sphere at each vertex of the shared mesh, turned into world space.
        for (int i = 0; i < mesh.vertices.Length; i++)
        {
            Gizmos.DrawSphere(transform.TransformPoint(mesh.vertices[i]), .001f);
        }
    }
}
