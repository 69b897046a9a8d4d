/*
 * Draws a beam on a LineRenderer. It is either a straight segment from startPos to endPos or a
 * path through two or more chain nodes. UpdateBeam sets the width from widthMult and scales and
 * scrolls the texture by the beam's length. It runs every frame and again on enable. Chain nodes
 * are switched on and off with the component. Texture changes go to a private copy of the material
 * when useMatInstance is set, and to the shared material otherwise.
 */
using UnityEngine;

public class LineBeamAnimator : MonoBehaviour {
    
    public LineRenderer line;

    [Header("Set length of texture?")]
    public bool updateStartPos = true;
    public bool updateEndPos = true;
    public bool updateSize = true;
    public bool useMatInstance;

    [Header("Animation")]
    public float textureScrollSpeed = 8f;
    public float textureLengthScale = 3f;

    [Header("Chain (optional)")]
    public Transform[] chainNodes;
    public bool autoArc;

    [Header("Size")]
    public float widthMult = 1f;
    public float maxMult = 3f;
    public float minWidth = 1.5f;
    public float maxWidth = 3f;

    [Header("Control")]
    public Transform impact;
    public Vector3 startPos;
    public Transform startObj;
    public Vector3 endPos;
    public Transform endObj;

    Material matInstance;


    void Update () {
        UpdateBeam();
    }

    void OnValidate() {
    }

    void Awake() {
        line = GetComponent<LineRenderer>();
        // The copy keeps scale and offset changes from reaching other renderers that share the
        // original material.
        if (useMatInstance && matInstance == null) {
            matInstance = new Material(line.sharedMaterial);
            line.material = matInstance;
        }
    }

	void OnEnable() {
        if (chainNodes.Length > 0) {
            for(int i=0; i<chainNodes.Length; ++i) {
                chainNodes[i].gameObject.SetActive(true);
            }
        }
        UpdateBeam();
    }

    void OnDisable() {
        if(chainNodes.Length > 0) {
            for(int i=0; i<chainNodes.Length; ++i) {
                chainNodes[i].gameObject.SetActive(false);
            }
        }
    }

    public void UpdateBeam() {
        if(startObj != null) {
            transform.position = startObj.position;
        }
        if (updateStartPos) {
            startPos = transform.position;
        }

        if (updateEndPos && endObj != null) {
            endPos = endObj.position;
        }

        // Width rises linearly from minWidth at widthMult 1 to maxWidth at widthMult maxMult. With
        // the defaults the slope is (3-1.5)/(3-1)=0.75, so widthMult 2 gives 2.25. A maxMult of 1
        // or less makes the slope 0, leaving the width at minWidth.
        float _slope = maxMult > 1f ? (maxWidth - minWidth) / (maxMult - 1f) : 0f;
        if (updateSize) {
            float _size = minWidth + (_slope * (widthMult - 1));
            line.SetWidth(_size, _size);
        }

        float _totalDistance = 0;
        if (chainNodes.Length > 1) {
            line.SetVertexCount(chainNodes.Length);

            // With autoArc, angles from 0 to 180 degrees are spread evenly across the nodes and
            // passed to MGUtils.PointOnArc. With 5 nodes each step is 45 degrees. Halving x
            // narrows the shape.
            float _arcSeg = 180f / (chainNodes.Length - 1);
            for (int i=0; i<chainNodes.Length; i++) {
                if (autoArc) {
                    Vector2 _arcPos = MGUtils.PointOnArc(2f, i * _arcSeg);
                    _arcPos.x *= 0.5f;
                    chainNodes[i].localPosition = _arcPos;
                }

                line.SetPosition(i, chainNodes[i].position);

                if (i > 0) {
                    _totalDistance += (chainNodes[i - 1].position - chainNodes[i].position).magnitude;
                }
            }
        }
        else {
            line.SetVertexCount(2);
            line.SetPosition(0, startPos);
            line.SetPosition(1, endPos);
            // Total distance sets texture tiling. A 6-unit beam with textureLengthScale 3 repeats
            // the texture twice.
            _totalDistance = (startPos - endPos).magnitude;
        }

        if (impact != null) {
            impact.transform.position = endPos;
        }

        if (matInstance != null) {
            if (textureLengthScale > 0f) {
                matInstance.mainTextureScale = new Vector2(_totalDistance / textureLengthScale, 1f);
            }
            if (textureScrollSpeed != 0f) {
                // The offset accumulates every frame, so the texture keeps scrolling at
                // textureScrollSpeed units per second.
                matInstance.mainTextureOffset -= new Vector2(Time.deltaTime * textureScrollSpeed, 0f);
            }
        }
        else {
            if (textureLengthScale > 0f) {
                line.sharedMaterial.mainTextureScale = new Vector2(_totalDistance / textureLengthScale, 1f);
            }
            if (textureScrollSpeed != 0f) {
                line.sharedMaterial.mainTextureOffset -= new Vector2(Time.deltaTime * textureScrollSpeed, 0f);
            }
        }
    }
}
