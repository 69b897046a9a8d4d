/*
 * Draws an animated lightning beam between a start and an end object. Each frame, Update pins the
 * LineRenderer to both objects and optionally fits a trigger BoxCollider2D along the beam. Every
 * 0.05 s it steps the texture forward by one or two frames among the first three sprites. Setup
 * places the endpoints, then centres, rotates and stretches m_LineObject between them. It also
 * picks a random first frame and forces the sorting layer.
 */
using UnityEngine;

public class ThunderEffect : MonoBehaviour
{
    private Vector3 m_StartPos;                    // 起點
    private Vector3 m_EndPos;                      // 終點
    public bool isCreateBox;
    public GameObject m_StartObject;               // 光柱的起始物件
    public GameObject m_EndObject;                 // 光柱的終止物件
    public GameObject m_LineObject;                // 光柱的效果物件
    public LineRenderer m_LineRenderer;            // Line Renderer組件
    public Sprite[] m_SpriteList;                  // 等會要做幀動畫的圖集

    private float m_Timer;    
    private int currentIndex;
    private BoxCollider2D lineCollider;
    private Vector3 rotCollider, saveRotCollider;
    // Use this for initialization
    void Start()
    {
        if (isCreateBox)
        {
            // Created only when isCreateBox is set, and parented to the line renderer; it stays
            // disabled until the first AddColliderToLine call.
            lineCollider = new GameObject("LineCollider").AddComponent<BoxCollider2D>();
            lineCollider.isTrigger = true;
            lineCollider.gameObject.tag = "ShieldEnemy";
            lineCollider.gameObject.layer = 10;// layer 10 la layer EnemyBullet
            lineCollider.transform.parent = m_LineRenderer.transform;
            lineCollider.enabled = false;
        }  
    }


    void Update()
    {
        m_Timer -= Time.deltaTime;

        m_LineRenderer.SetPosition(0, m_StartObject.transform.position);
        m_LineRenderer.SetPosition(1, m_EndObject.transform.position);
        if (isCreateBox)
        {
            AddColliderToLine(m_LineRenderer, m_StartObject.transform.position, m_EndObject.transform.position);
        }
        if (m_Timer <= 0)
        {
            m_Timer = 0.05f;    //幀動畫的間隔時間
            // 做幀動畫，使雷電看起來是活動的
            currentIndex += Random.Range(1, 3);
            // Keeps the index in 0..2: from 2, a step of 2 gives 4, which wraps to 1, so
            // m_SpriteList needs at least three sprites.
            if (currentIndex > 2)
            {
                currentIndex -= 3;
            }
            m_LineRenderer.material.SetTexture("_MainTex", m_SpriteList[currentIndex].texture);
        }
  
    }
    /// <summary>
    /// 設置整個特效的參數
    /// </summary>
    /// <param name="layerName">整個組件的層座標</param>
    /// <param name="z">組件在層的第幾層</param>
    public void SetOrderLayer(string layerName, int z)
    {
        //設置
        m_LineRenderer.sortingLayerName = layerName;
        // Setup later resets both values, so a call made before Setup does not last.
        m_LineRenderer.sortingOrder = z;
    }
    /// <summary>
    /// 設置閃電的起點和終點
    /// </summary>
    /// <param name="start">起點</param>
    /// <param name="end">終點</param>
    public void Setup(Vector3 start, Vector3 end)
    {
        // 設置起點終點的位置
        m_StartObject.transform.position = start;
        m_EndObject.transform.position = end;

        //設置特效的位置和自身的rotation
        m_LineObject.transform.position = (start + end) / 2;
        Vector3 dir = end - start;
        // Vector2.Angle gives 0 to 180. A positive cross z means dir lies counter-clockwise of up,
        // so the angle is turned into a clockwise one from 0 to 360.
        float rotAngle = Vector2.Angle(Vector2.up, new Vector2(dir.x, dir.y));
        //判斷旋轉方向
        if (Vector3.Cross(Vector2.up, new Vector2(dir.x, dir.y)).z > 0)
        {
            // Example: dir (1,0) gives 90 with no flip, so rotation 0. dir (-1,0) flips to 270, so
            // rotation -180. Straight up gives rotation 90.
            rotAngle = 360 - rotAngle;
        }
        // 設置該物件的角度
        m_LineObject.transform.rotation = Quaternion.Euler(0, 0, (90 - rotAngle));
        //設置長度
        float dis = dir.magnitude;
        // Scale 1 matches a beam 3.5 units long; 7 units gives 2.
        m_LineObject.transform.localScale = new Vector3(dis * 100 / 350, 1, 1);
        // 開始播放特效
        m_Timer = 0.05f;
        currentIndex = Random.Range(0, 3);
        m_LineRenderer.material.SetTexture("_MainTex", m_SpriteList[currentIndex].texture);
        // These overwrite anything set earlier through SetOrderLayer.
        m_LineRenderer.sortingLayerName = "object";
        m_LineRenderer.sortingOrder = 5;

    }
    /// <summary>
    /// 是否開啟起點的動畫效果
    /// </summary>
    /// <param name="isActive">開啟布林值</param>
    public void ShowStartPoint(bool isActive)
    {
        m_StartObject.SetActive(isActive);
    }
    /// <summary>
    /// 是否開啟終點的動畫效果
    /// </summary>
    /// <param name="isActive">開啟布林值</param>
    public void ShowEndPoint(bool isActive)
    {
        m_EndObject.SetActive(isActive);
    }

    void AddColliderToLine(LineRenderer line, Vector3 startPoint, Vector3 endPoint)
    {
        if(!lineCollider.enabled)
        {
            lineCollider.enabled = true;
        }
        float lineWidth = line.endWidth;            //Main line's width
        float colliderDistance = Vector3.Distance(startPoint, endPoint); //Get distance for collider
        // Length runs along the beam; height is fixed at 0.5.
        lineCollider.size = new Vector3(colliderDistance, 0.5f, 1f);    //Change collider size
        Vector3 middlePoint = (startPoint + endPoint) / 2;          //Find middle point to add collider there
        lineCollider.transform.position = middlePoint;              //Set middle position
        // World angle of the beam in degrees, e.g. -90 for a beam pointing straight down.
        float angle = Mathf.Atan2(endPoint.y - startPoint.y, endPoint.x - startPoint.x);
        angle = angle * Mathf.Rad2Deg;
        rotCollider.Set(0, 0, angle);
        // The rotation and the log are applied only when the angle differs from the last one set.
        if (saveRotCollider.z != rotCollider.z)
        {
            lineCollider.transform.localEulerAngles = rotCollider;
            Debug.Log("Set angle:" + angle);
            saveRotCollider = rotCollider;
        }
    }
}
