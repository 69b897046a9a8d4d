/*
 * Moves an egg down its own axes each frame and destroys it once it falls to world y -7. Each
 * entering bullet subtracts its dmg from hp. At hp 0 or below the egg spawns a chicken, adds its
 * points in endless, event or tournament modes, and destroys itself.
 */
using UnityEngine;

public class EggController : MonoBehaviour {
    public GameObject chicken;
    public float speed;
    public float hp;
    public int point;
    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }
	
	// Update is called once per frame
	void Update () 
    {
        mTransform.Translate(Vector3.down*Time.deltaTime*speed);
        if (mTransform.position.y <= -7f)
        {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.tag == "bull")
        {
            BulletController bull = c.gameObject.GetComponent<BulletController>();
            hp -= bull.dmg;

            if (hp <= 0)
            {
                if (GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament)
                {
                    if (UIGameplay.instance.scoreController != null)
                        UIGameplay.instance.scoreController.AddPoint(point);
                }

                Instantiate(chicken, mTransform.position, Quaternion.identity);
				Destroy (gameObject);
            }
            // The bullet is deactivated on every hit, including the killing one.
            c.gameObject.SetActive(false);
        }
    }
}
