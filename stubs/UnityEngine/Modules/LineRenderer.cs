// Stand-in for Unity's UnityEngine.LineRenderer and TrailRenderer: keep their points and widths; nothing is drawn.
using System;

namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Length) throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
            positions[index] = position;
        }

        public void SetPositions(Vector3[] newPositions)
        {
            int n = Math.Min(newPositions.Length, positions.Length);
            Array.Copy(newPositions, positions, n);
        }

        [Obsolete("Use startWidth, endWidth or widthCurve instead.")]
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

        [Obsolete("Use positionCount instead.")]
        public void SetVertexCount(int count) { positionCount = count; }

        internal override Component CloneComponent()
        {
            var copy = (LineRenderer)base.CloneComponent();
            copy.positions = (Vector3[])positions.Clone();
            return copy;
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        /// <summary>
        /// This stub always returns 0 and leaves the array untouched, whereas Unity fills it with
        /// the trail's current points and returns their count.
        /// </summary>
        public int GetPositions(Vector3[] positions) { return 0; }
    }
}
