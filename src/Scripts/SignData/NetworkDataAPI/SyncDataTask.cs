/*
 * Keeps asking for data for one id inside a coroutine, once per frame, until isSyncSuccess turns
 * true. While offline it waits ten seconds per pass, and isRequesting stops a second LoadData call
 * while one is marked as running.
 */
using System;
using System.Collections;
using BraroTo;
using BraroTo.Data;
using JsonFx.Json;
using Newtonsoft.Json;
using UnityEngine;
using DeviceType = BraroTo.Data.DeviceType;

public class SyncDataTask : MonoBehaviour
{
    private SaveGameVersionedBehaviour SaveGameVersionedBehaviour;

    private bool isSyncSuccess;

    private bool isRequesting;

    public void SyncData(string id, DeviceType deviceType, Action<bool, string, int> OnComletedCallback)
    {
        StartCoroutine(ISyncData(id, deviceType, OnComletedCallback));
    }

    private IEnumerator ISyncData(string id, DeviceType deviceType, Action<bool, string, int> OnComletedCallback)
    {
        while (!isSyncSuccess)
        {
            // After the ten-second wait the same pass still goes on to the request check below, so
            // one attempt can be made while still offline.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                yield return new WaitForSeconds(10f);
            }
            if (!isRequesting)
            {
                isRequesting = true;
                LoadData(id, deviceType, OnComletedCallback);
            }
            // Polls once per frame until the success flag changes.
            yield return new WaitForEndOfFrame();
        }
    }

    public void LoadData(string id, DeviceType deviceType, Action<bool, string, int> OnComletedCallback)
    {
    }
}
