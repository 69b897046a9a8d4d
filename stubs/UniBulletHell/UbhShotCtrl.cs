// Stand-in for Uni Bullet Hell's UbhShotCtrl: fires its list of shots in turn (or at random), waiting each one's delay,
// once or in a loop; shotDelayMult is this game's own addition.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UbhShotCtrl : MonoBehaviour
{
    [Serializable]
    public class ShotInfo
    {
        public UbhBaseShot _ShotObj;
        public float _AfterDelay;
    }

    public bool _Loop = true;
    public bool _AtRandom;
    public List<ShotInfo> _ShotList = new List<ShotInfo>();
    public float shotDelayMult = 1f;

    Coroutine routine;

    public void StartShotRoutine()
    {
        StopShotRoutine();
        if (_ShotList == null || _ShotList.Count == 0) return;
        routine = StartCoroutine(ShotRoutine());
    }

    public void StopShotRoutine()
    {
        if (routine != null) StopCoroutine(routine);
        routine = null;
    }

    IEnumerator ShotRoutine()
    {
        do
        {
            bool waited = false;
            for (int i = 0; i < _ShotList.Count; i++)
            {
                ShotInfo info = _AtRandom ? _ShotList[UnityEngine.Random.Range(0, _ShotList.Count)] : _ShotList[i];
                if (info == null) continue;
                if (info._ShotObj != null) info._ShotObj.Shot();
                float delay = info._AfterDelay * shotDelayMult;
                if (delay > 0f)
                {
                    waited = true;
                    yield return UbhTimer.Instance.Wait(delay);
                }
            }
            if (_Loop && !waited) yield return null;
        } while (_Loop);
        routine = null;
    }
}
