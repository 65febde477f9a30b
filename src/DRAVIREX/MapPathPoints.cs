using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace DRAVIREX
{
    /// <summary>
    /// A road path of the map: named points in world units, shown by its own LineRenderer (a clone
    /// of MapLayerManager.pathLineRenderer) and, in the editor view, by a point marker per point.
    /// </summary>
    public class MapPathPoints
    {
        List<Vector2> points = new List<Vector2>();

        public string Name { get; set; }
        public LineRenderer lineRenderer { get; set; }
        public Mesh PointMesh { get; set; }
        public Mesh PointMeshRed { get; set; }

        public Vector2[] Points { get { return points.ToArray(); } }

        public void AddPoint(Vector2 p)
        {
            points.Add(p);
            if (lineRenderer)
            {
                lineRenderer.positionCount = points.Count;
                lineRenderer.SetPosition(points.Count - 1, p);
            }
        }

        /// <summary>
        /// Draws a marker on every point inside the screen area: the first point red, the others
        /// white, with the line renderer's material.
        /// </summary>
        public void RenderPath(Rect screenArea, CommandBuffer buf)
        {
            if (!lineRenderer || !lineRenderer.sharedMaterial) return;
            for (int i = 0; i < points.Count; i++)
            {
                if (!screenArea.Contains(points[i])) continue;
                var mesh = i == 0 ? PointMeshRed : PointMesh;
                if (!mesh) continue;
                buf.DrawMesh(mesh, Matrix4x4.Translate(points[i]), lineRenderer.sharedMaterial);
            }
        }
    }
}
