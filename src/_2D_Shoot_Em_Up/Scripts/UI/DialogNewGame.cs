using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
#if UNITY_PURCHASING
using UnityEngine.Purchasing;
#endif

public class DialogNewGame : ABIPlugins.SingletonPopup<DialogNewGame>
{
    public Button ButtonCancel;
    public Button ButtonNewGame;
    static Action ban;

    // Use this for initialization
    void Start()
    {
        ButtonCancel.onClick.AddListener(OnClickCancel);
        ButtonNewGame.onClick.AddListener(OnClickNewGame);
    }
    public void OnClickCancel()
    {
        Hide();
    }
    public void OnClickNewGame()
    {
        Singleton<SyncGameManager>.Instance.CreateNewGame(() =>
        {
            Hide(() =>
            {
                Application.Quit();
            });

            return;
        });
    }
    public void Show()
    {
        Show(null);
    }
}
