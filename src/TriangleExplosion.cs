using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Breaks this object's mesh into its triangles: the object is hidden and each triangle flies off
/// as a piece of its own, which is removed after a while.
/// </summary>
public class TriangleExplosion : MonoBehaviour
{
    public float force = 400f;

    public float piecesLifeTime = 3f;

    public IEnumerator SplittingMesh()
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        Mesh mesh = GetComponent<MeshFilter>().mesh;

        Vector3[] vertices = mesh.vertices;
        Vector3[] normals = mesh.normals;
        Vector2[] uvs = mesh.uv;
        int[] triangles = mesh.triangles;

        // The pieces take the object's place, so the whole object is hidden first.
        meshRenderer.enabled = false;

        var pieces = new List<GameObject>();

        for (int i = 0; i < triangles.Length; i += 3)
        {
            var pieceVertices = new Vector3[3];
            var pieceNormals = new Vector3[3];
            var pieceUvs = new Vector2[3];
            for (int n = 0; n < 3; n++)
            {
                int index = triangles[i + n];
                pieceVertices[n] = vertices[index];
                pieceNormals[n] = normals[index];
                pieceUvs[n] = uvs[index];
            }

            var pieceMesh = new Mesh();
            pieceMesh.vertices = pieceVertices;
            pieceMesh.normals = pieceNormals;
            pieceMesh.uv = pieceUvs;
            pieceMesh.triangles = new int[] { 0, 1, 2 };

            var piece = new GameObject("Triangle " + (i / 3));
            piece.transform.position = transform.position;
            piece.transform.rotation = transform.rotation;
            piece.transform.localScale = transform.lossyScale;
            piece.AddComponent<MeshFilter>().mesh = pieceMesh;
            piece.AddComponent<MeshRenderer>().material = meshRenderer.material;

            // Each piece is pushed out along its face's normal.
            var faceNormal = (pieceNormals[0] + pieceNormals[1] + pieceNormals[2]).normalized;
            piece.AddComponent<Rigidbody>().AddForce(transform.TransformDirection(faceNormal) * force);

            pieces.Add(piece);
        }

        yield return new WaitForSeconds(piecesLifeTime);

        foreach (var piece in pieces)
        {
            Destroy(piece);
        }
    }
}
