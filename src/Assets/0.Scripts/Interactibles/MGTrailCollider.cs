/*
 * Turns a TrailRenderer into a hit area. Every physics step it box-casts along each segment
 * between consecutive trail points against the chosen layers. Hits are cut down to one per
 * collider. When more than one collider was hit, the optional particle effect is moved to and
 * played at each hit. The onCollide callback then receives the hits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MGTrailCollider : MonoBehaviour
{
    public TrailRenderer tr;
    public System.Action<RaycastHit2D[]> onCollide;
    Vector3[] points;
    List<RaycastHit2D> hits = new List<RaycastHit2D>();
    Vector2 size;
    public int maxPoints = 100;
    public float width = 1;
    public int count;
    public LayerMask layer;
    public ParticleSystem psHit;

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        if(tr == null)
        {
            tr = GetComponent<TrailRenderer>();
        }

        // The buffer limits how many trail points are read, since GetPositions fills at most
        // maxPoints entries.
        points = new Vector3[maxPoints];
        size = new Vector2(width, width);
    }

    void FixedUpdate()
    {
        Test();
    }

    public void Test()
    {
        count = tr.GetPositions(points);

        if (count < 2)
            return;

        hits.Clear();

        for(int i = 1; i < count; i++)
        {
            RaycastHit2D[] hitTest;
            // Casts from each point back toward the previous one, over that segment's length, with
            // a square box of the given width.
            var dir = points[i - 1] - points[i];
            hitTest = Physics2D.BoxCastAll(points[i], size, 0, dir, dir.magnitude, layer);

            if(hitTest.Length > 0)
            {
                foreach (var h in hitTest)
                    hits.Add(h);
            }
        }

        // Grouping by collider keeps only the first hit per collider, so a collider crossed by
        // several segments is reported once.
        if (hits.Count > 0)
            OnCollide(
                hits.GroupBy(h => h.collider).Select(h => h.First()).ToArray()
            );
    }

    void OnCollide(RaycastHit2D[] rcHits)
    {
        if(psHit != null && rcHits.Length > 1)
        {
            foreach (var hit in rcHits)
            {
                psHit.transform.position = hit.point;

                psHit.Play();
            }
        }

        if (onCollide != null)
            onCollide(rcHits);
    }
}
