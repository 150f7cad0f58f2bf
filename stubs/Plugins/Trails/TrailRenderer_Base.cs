// Stand-in for the trail-renderer plug-in: TrailRenderer_Base records the recent world positions of its object.
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    /// <summary>
    /// Unlike the plug-in, this stub draws no trail and only keeps the last 32 positions.
    /// </summary>
    public class TrailRenderer_Base : MonoBehaviour
    {
        private const int MaxPoints = 32;
        private readonly List<Vector3> _points = new List<Vector3>();

        public IReadOnlyList<Vector3> points
        {
            get { return _points; }
        }

        private void Update()
        {
            if (_points.Count == MaxPoints) _points.RemoveAt(0);
            _points.Add(transform.position);
        }

        public void Translate(Vector3 t)
        {
            for (int i = 0; i < _points.Count; i++) _points[i] += t;
        }
    }
}
