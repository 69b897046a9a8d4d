/*
 * Gift code dialog. checkcode reads the input field and sends it through
 * DungRequestBehaviour.mGiftCodeRequest. On success it loads the "Gift" scene and closes the
 * dialog. On failure it swaps the hint text for the error text. The action flag blocks a second
 * submit while a request is pending, and every failure path resets it. After an error, the next
 * checkcode call only closes the dialog. One specific code is accepted once, tracked by the
 * FirtTimeGiftCode PlayerPrefs key.
 */
using UnityEngine;
using ABIPlugins;
using UnityEngine.UI;

public class UIDialogGiftCode : SingletonPopup<UIDialogGiftCode>
{

    public Button btnClose;
    public GameObject TextEr;
    public GameObject FillText;
    public InputField _InputFiled;

    /// <summary>
    /// Becomes true after a failed attempt and turns the next checkcode call into a close instead
    /// of a retry.
    /// </summary>
    private bool IsEr;
    /// <summary>
    /// Starts true. It goes false while a check is running and returns to true only on failure or
    /// close.
    /// </summary>
    private bool action = true;

    void Start()
    {
        FillText.SetActive(true);
        TextEr.SetActive(false);
        IsEr = false;
        btnClose.onClick.AddListener(() =>
        {
            HideDialog();
        });

    }

    public void Show()
    {
        Show(null, true, null);
    }

    public void checkcode()
    {
        if (action == true)
        {
            // Cleared before any request so repeated taps cannot send duplicate requests. A
            // success leaves it false because the dialog is closing.
            action = false;
            if (!IsEr)
            {
                string textGiftCode = _InputFiled.text;

                // This code is checked against the local flag first. If the flag is set, the error
                // shows without contacting the server, and this branch never shows the waiting
                // popup.
                if (string.Equals(textGiftCode, "DKMZXY"))
                {
                    if (PlayerPrefs.GetInt("FirtTimeGiftCode", 0) != 0)
                    {
                        Debug.Log("Callback false");
                        FillText.SetActive(false);
                        TextEr.SetActive(true);
                        IsEr = true;
                        action = true;
                    }
                    else
                    {
                        DungRequestBehaviour.mGiftCodeRequest.Request(textGiftCode, (callback) =>
                        {
                            if (callback)
                            {
                                Debug.Log("Callback true");
                                ItemManager.isHome = false;
                                // The code is marked as used only after the server accepts it, so
                                // a failed request can be retried.
                                PlayerPrefs.SetInt("FirtTimeGiftCode", 1);
                                Singleton<WaitScene>.Instance.LoadScene("Gift");
                                HideDialog();
                            }
                            else
                            {
                                Debug.Log("Callback false");
                                FillText.SetActive(false);
                                TextEr.SetActive(true);
                                IsEr = true;
                                action = true;
                            }
                        });
                    }
                }
                else
                {

                    // The waiting popup is hidden in both callback outcomes.
                    SingletonPopup<UIWating>.Instance.Show();
                    DungRequestBehaviour.mGiftCodeRequest.Request(textGiftCode, (callback) =>
                    {
                        if (callback)
                        {
                            Debug.Log("Callback true");
                            ItemManager.isHome = false;
                            SingletonPopup<UIWating>.Instance.Hide();
                            Singleton<WaitScene>.Instance.LoadScene("Gift");
                            HideDialog();
                        }
                        else
                        {
                            SingletonPopup<UIWating>.Instance.Hide();
                            Debug.Log("Callback false");
                            FillText.SetActive(false);
                            TextEr.SetActive(true);
                            IsEr = true;
                            action = true;

                        }
                    });
                }

            }
            else
            {
                // Closes the dialog. IsEr stays true, so the error state remains for any later
                // checkcode call.
                action = true;
                Hide();
            }
        }
    }

    private void HideDialog()
    {
        Hide();
    }
}
