// Stand-in for the NavMesh2D plug-in: no navigation mesh is baked here (the scenes are not the
// engine's), so the path to a target is the straight line to it.
using System.Collections.Generic;
using UnityEngine;

public static class NavMesh2D
{
    public static List<Vector2> GetSmoothedPath(Vector2 from, Vector2 to) => new List<Vector2> { to };
}
