/*
 * Makes a web that pulls the player while play is running. When the player touches it, it enables
 * an MGPullPlayer for stickDuration seconds and shows a link object. A static field holds the web
 * that is pulling right now. Starting one web stops the previous one, and the trigger ignores
 * touches while any web is pulling. Pulling ends when the timer runs out or the player moves
 * farther away than breakDistance. On enable the web grows with an elastic ease, then shrinks
 * after lifeTime seconds.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGSpiderWeb : MonoBehaviour
{
    public float[] stopTime = new float[] { 0.3f, 0.5f};
    public float stickDuration = 3f;
    public float pullForce = 30f;
    public float breakDistance = 4f;
    /// <summary>
    /// Time left to pull; -1 means idle. A value between -1 and 0 means time ran out. For example,
    /// 0.01 minus a 0.016 s frame gives -0.006, and on the next frame Update calls StopPulling,
    /// which resets the value to -1.
    /// </summary>
    float curDur = -1f;
    public float lifeTime = 4.6f;
    public GameObject objLink;
    public MGPullPlayer puller;
    public static MGSpiderWeb pullingWeb;

    void Update()
    {
        if(curDur > 0)
        {
            curDur -= Time.deltaTime;
        }
        else if (curDur > -1)
        {
            StopPulling();
        }

        if(curDur > -1 && breakDistance > 0)
        {
            if ((PlayerController.Instance.transform.position - transform.position).magnitude > breakDistance)
                StopPulling();
        }
    }

    public void StartPulling()
    { 
        if(pullingWeb != null && pullingWeb != this)
        {
            pullingWeb.StopPulling();
        }

        pullingWeb = this;

        curDur = stickDuration;

        puller.enabled = true;

        if (objLink != null) objLink.SetActive(true);
    }

    public void StopPulling()
    {
        if (pullingWeb == this)
            pullingWeb = null;

        curDur = -1;

        puller.enabled = false;

        if (objLink != null) objLink.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The curDur check makes sure this web is idle, so a web whose time just ran out cannot
        // grab the player again until StopPulling has reset it.
        if( curDur <= -1 && pullingWeb == null && GameManager.state == GameManager.State.Playing &&  collision.gameObject == PlayerController.Instance.gameObject)
        {
            StartPulling();
        }
    }

    void OnEnable()
    {
        if(puller == null)
            puller = gameObject.GetOrAddComponent<MGPullPlayer>();

        puller.speed = pullForce;
        // The puller stays off until a touch starts pulling; pullForce is copied into it on each
        // enable.
        puller.enabled = false;
        transform.localScale = Vector3.one * 0.1f;
        transform.DOScale(1, 0.5f).SetEase(Ease.InElastic);
        StartCoroutine(DelayHide());
    }

    IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(lifeTime);

        transform.DOScale(0.001f, 0.3f);
    }

    private void OnDisable()
    {
        if (pullingWeb == this)
            pullingWeb = null;
    }
}
