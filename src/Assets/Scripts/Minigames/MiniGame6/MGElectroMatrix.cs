/*
 * Runs a repeating chain-link effect. A pool of nodes, sized to the longest waypoint list, is
 * built once. Each pass moves the first nodes onto the waypoints of a randomly drawn list and lets
 * them link one after another. When the last active node finishes, the owner waits, clears the
 * links, draws another list and plays again, counting the loops down. At zero it shrinks the nodes
 * and disables itself; disabling also clears the playing flag so the next enable starts afresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MGElectroMatrix : MonoBehaviour
{
    public Transform nodeContainer;
    public MGWaypointList[] waypointLists;
    MGWaypointList curList;

    bool isInited = false;
    public GameObject prefabNode;

    bool isPlaying = false;
    /// <summary>
    /// The number of passes played is loops + 1. For example, 2 gives three passes. A negative
    /// value keeps decreasing and never reaches zero, so it repeats forever.
    /// </summary>
    public int loops = -1;
    int curLoops = -1;
    public float disableDelay = 6f;
    public float lingerDelay = 4f;
    public float swapDelay = 3f;

    [HideInInspector] public bool playOnEnable = true;
    List<MGWaypointList> curWPLists = new List<MGWaypointList>();
    List<MGElectroMatrix_Node> nodes = new List<MGElectroMatrix_Node>();
    bool isFirstTime = true;

    void Awake()
    {
        InitNodes();
    }

    void OnEnable()
    {
        isFirstTime = true;
        if (playOnEnable)
            Play();
    }

    void OnDisable()
    {
        isPlaying = false;
    }

    public void InitNodes()
    {
        if (isInited)
            return;
        isInited = true;

        int maxWP = 0;
        foreach(MGWaypointList wpList in waypointLists)
        {
            if (maxWP < wpList.waypoints.Count)
                maxWP = wpList.waypoints.Count;
        }

        for (int i = 0; i < maxWP; i++)
        {
            nodes.Add(Instantiate(prefabNode).GetComponent<MGElectroMatrix_Node>());
            nodes[i].transform.SetParent(nodeContainer);
            nodes[i].index = i;
            nodes[i].owner = this;
            // Each node links to the one after it by index, so the chain follows the waypoint
            // order.
            if (i > 0)
                nodes[i - 1].nextNode = nodes[i];
            // Nodes stay hidden until Play activates the ones the drawn list needs.
            nodes[i].gameObject.SetActive(false);
        }
    }

    public void Play()
    {
        if (isPlaying)
            return;
        isPlaying = true;

        SwapWaypoints();

        for (int i = 0; i < nodes.Count; i++)
        {
            if (i > (curList.waypoints.Count - 1))
                nodes[i].gameObject.SetActive(false);
            else
                nodes[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < curList.waypoints.Count; i++)
        {
            nodes[i].targetPos = curList.waypoints[i].position;
        }

        // On the first pass, node 0 starts the chain itself once its OnEnable appearance ends.
        // Later passes keep node 0 active, so its OnEnable does not fire again and the chain is
        // restarted here.
        if (isFirstTime)
        {
            curLoops = loops;
        }
        else
        {
            curLoops--;

            StartCoroutine(DelayLinkNext());
        }
        isFirstTime = false;
    }

    IEnumerator DelayLinkNext()
    {
        yield return new WaitForSeconds(0.7f);
        nodes[0].StartCoroutine(nodes[0].Link());
    }

    public void SwapWaypoints()
    {
        // Lists are drawn without repeats. The pool refills from all lists only when it is empty,
        // so each list is used once per cycle.
        if (curWPLists.Count == 0)
            curWPLists = new List<MGWaypointList>(waypointLists);
        curList = curWPLists.GetRandomElement();
        curWPLists.Remove(curList);
    }

    public void OnLinkComplete()
    {
        StartCoroutine(DelaySwap());
    }

    IEnumerator DelaySwap()
    {
        // This is checked before any waiting, so the final pass goes straight to the disable
        // delay.
        if (curLoops == 0)
        {
            StartCoroutine(DelayDisable());
            yield break;
        }
        yield return new WaitForSeconds(lingerDelay);
        foreach(MGElectroMatrix_Node node in nodes)
        {
            if (node.gameObject.activeSelf)
                node.ClearLink();
        }

        yield return new WaitForSeconds(swapDelay);
        // Cleared so the guard at the top of Play lets this replay through.
        isPlaying = false;

        Play();
    }

    IEnumerator DelayDisable()
    {
        yield return new WaitForSeconds(disableDelay);
        foreach (MGElectroMatrix_Node node in nodes)
        {
            // Active nodes always form a prefix of the pool, so the first inactive node ends the
            // active set.
            if (!node.gameObject.activeSelf)
                break;
            node.Disappear();
        }
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }

}
