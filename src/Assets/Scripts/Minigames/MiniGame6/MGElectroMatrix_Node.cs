/*
 * One node of the chain. It eases toward a target position, bobs its inner container at random and
 * pops in when enabled. When linking, it stretches its beam and line box to the next node before
 * handing the link on. Index 0 begins the chain after appearing, and the last active node reports
 * completion to the owner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MGElectroMatrix_Node : MonoBehaviour
{
    public int index = -1;
    public AudioClip acLinked;
    public MGElectroMatrix owner;
    public MGElectroMatrix_Node nextNode;
    public LineBeamAnimator lbaLink;
    public ParticleSystem psPrepLink;
    public ParticleSystem psLinked;
    public Transform container;
    public MGBoxCol2DLine lineBox;
    Tween twn;
    
    
    public float linkNextDelay = 1f;

    private float moveSpeed = 1.5f;
    public float floatRange = 0.25f;
    float floatDur = 1f;
    public Vector3 targetPos;
    public Transform floatContainer;
    Tween twnFloat;

    void Update()
    {
        // Lerp by deltaTime * moveSpeed covers that fraction of the remaining distance each frame,
        // so motion slows near the target; at 60 fps and speed 1.5 that is 2.5 percent per frame.
        if(targetPos != transform.position)
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * moveSpeed);
    }

    void DoFloat()
    {
        // OnComplete calls DoFloat again, giving an endless chain of tweens to new random offsets
        // within ±floatRange on x and y.
        twnFloat = floatContainer.DOLocalMove(new Vector3(Random.Range(-floatRange, floatRange), Random.Range(-floatRange, floatRange)), floatDur).SetEase(Ease.InOutQuad).OnComplete(DoFloat);
    }

    void OnEnable()
    {
        ClearLink();
        // Any earlier scale tween is killed so it cannot fight the new appearance.
        if (twn != null && twn.IsActive())
            twn.Kill();
        container.localScale = Vector3.one * 0.01f;
        container.gameObject.SetActive(false);
        StartCoroutine(DelayAppear());

        if (twnFloat != null && twnFloat.IsActive())
            twnFloat.Kill();
        DoFloat();
    }

    public void ClearLink()
    {
        // Pointing the beam's end at its start collapses the beam.
        lbaLink.endObj = lbaLink.startObj;
        lbaLink.startPos = lbaLink.endPos = Vector3.zero;
        if (lineBox.box != null)
            lineBox.box.enabled = false;
        psLinked.Stop(true);
    }

    IEnumerator DelayAppear()
    {
        yield return new WaitForSeconds(0.3f);
        container.gameObject.SetActive(true);
        twn = container.DOScale(1f, 0.4f).SetEase(Ease.OutElastic).OnComplete(()=> {
            if (index == 0)
                StartCoroutine(Link());
        });
    }

    public void PlayAnimLinked()
    {
        psLinked.Play(true);
        if (acLinked != null)
            SoundManager.instance.PlaySoundFx(acLinked);
    }

    public IEnumerator Link()
    {
        // An inactive next node marks the end of this pass's chain, since nodes beyond the current
        // waypoint count are disabled.
        if (nextNode == null || !nextNode.gameObject.activeInHierarchy)
        {
            owner.OnLinkComplete();
            yield break;
        }

        nextNode.PlayPrepAnim();

        yield return new WaitForSeconds(linkNextDelay);

        lbaLink.endObj = nextNode.lbaLink.transform;
        lbaLink.UpdateBeam();

        if (lineBox.box != null)
            lineBox.box.enabled = true;
        lineBox.target = nextNode.transform;
        lineBox.UpdateLine();

        nextNode.PlayAnimLinked();

        // The next node's step runs as a coroutine on the owner, so linking proceeds one node at a
        // time down the chain.
        owner.StartCoroutine(nextNode.Link());

        // No node links into node 0, so it plays its own linked effect here.
        if (index == 0)
            psLinked.Play(true);
    }

    public void PlayPrepAnim()
    {
        psPrepLink.Play(true);
    }

    public void Disappear()
    {
        ClearLink();
        if (twn != null && twn.IsActive())
            twn.Kill();
        // The node deactivates itself after the 0.3 s shrink, which ends before the owner's 0.5 s
        // wait.
        twn = container.DOScale(0.01f, 0.3f).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}
