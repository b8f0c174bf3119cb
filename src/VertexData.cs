/*
 * Serializable holder for one array of vertex positions, permaVerts.
 */
using System;
using UnityEngine;

[Serializable]
public class VertexData
{
    public Vector3[] permaVerts;
}
