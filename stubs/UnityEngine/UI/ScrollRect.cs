// Stand-in for Unity's UnityEngine.UI.ScrollRect: normalized position from the content's and view's rects (real maths); onValueChanged fires in LateUpdate when the content moved.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        RectTransform m_Content;
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector3 m_PrevPosition;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }

        public Vector2 normalizedPosition { get { return new Vector2(GetNormalized(0), GetNormalized(1)); } }

        // Nothing scrolls by inertia here, so there is no movement to stop.
        public void StopMovement() { }

        protected virtual void Awake()
        {
            // This stub creates Viewport and Content children when no content is set. Unity's
            // ScrollRect creates no children.
            if (m_Content == null && gameObject.autoComponents)
            {
                var viewport = new GameObject("Viewport");
                viewport.transform.SetParent(transform, false);
                var content = new GameObject("Content");
                content.transform.SetParent(viewport.transform, false);
                m_Content = (RectTransform)content.transform;
            }
            if (m_Content != null) m_PrevPosition = m_Content.localPosition;
        }

        protected virtual void LateUpdate()
        {
            // Here the event fires only when the content moves. Unity's ScrollRect also fires it
            // when the content bounds or view bounds change size.
            if (m_Content == null || m_Content.localPosition == m_PrevPosition) return;
            m_PrevPosition = m_Content.localPosition;
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        void Bounds(int axis, out float contentMin, out float contentSize, out float viewMin, out float viewSize)
        {
            var view = (RectTransform)transform;
            Rect viewRect = view.rect;
            viewMin = axis == 0 ? viewRect.xMin : viewRect.yMin;
            viewSize = axis == 0 ? viewRect.width : viewRect.height;
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            float min = float.MaxValue, max = float.MinValue;
            foreach (Vector3 corner in corners)
            {
                Vector3 p = view.InverseTransformPoint(corner);
                float v = axis == 0 ? p.x : p.y;
                min = Mathf.Min(min, v);
                max = Mathf.Max(max, v);
            }
            contentMin = min;
            contentSize = max - min;
        }

        float GetNormalized(int axis)
        {
            if (m_Content == null) return 0f;
            Bounds(axis, out float contentMin, out float contentSize, out float viewMin, out float viewSize);
            if (contentSize <= viewSize) return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        void SetNormalized(float value, int axis)
        {
            if (m_Content == null) return;
            Bounds(axis, out float contentMin, out float contentSize, out float viewMin, out float viewSize);
            float delta = viewMin - value * (contentSize - viewSize) - contentMin;
            if (Mathf.Abs(delta) <= 0.01f) return;
            Vector3 local = axis == 0 ? new Vector3(delta, 0f, 0f) : new Vector3(0f, delta, 0f);
            m_Content.position += transform.TransformVector(local);
        }
    }
}
