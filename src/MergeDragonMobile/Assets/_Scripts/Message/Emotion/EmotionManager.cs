/*
 * Runs the emoji picker. Start wires each listed Emotion's button, indexes its code to its sprite,
 * and then hides the panel and its transparent backdrop. Show opens both and stores the caller's
 * callback. A click passes the chosen code to that callback and closes the picker. IsEmotion and
 * GetEmotionSprite let other code test a string against the known codes and fetch its image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class EmotionManager : Singleton<EmotionManager>
{
    public GameObject transparent;
    public GameObject panel;
    public Emotion[] emontionList;
    public OnEmotionEnter OnEmotionEnter;
    private Dictionary<string, Sprite> emotionCodes = new Dictionary<string, Sprite>();
    private RectTransform mRectTransform;
    private Vector2 anchoredPosition;
    private void Awake()
    {
        this.mRectTransform = GetComponent<RectTransform>();
        this.anchoredPosition = this.mRectTransform.anchoredPosition;
    }
    private void Start()
    {
        for (int i = 0; i < this.emontionList.Length; i++)
        {
            // The per-iteration local gives each listener its own emotion to capture.
            Emotion emotion = (Emotion)this.emontionList[i];
            emotion.button.onClick.AddListener(delegate
            {
                this.OnEmotionClick(emotion);
            });
            // Dictionary.Add throws on a repeated code, so every code in emontionList must be
            // distinct.
            this.emotionCodes.Add(emotion.code, emotion.sprite);
        }
        this.panel.SetActive(false);
        this.transparent.SetActive(false);
    }
    public void ChangePosition(float posY)
    {
        this.mRectTransform.anchoredPosition = new Vector2(this.anchoredPosition.x, posY);
    }
    public void OnEmotionClick(Emotion emotion)
    {
        if (this.OnEmotionEnter != null)
        {
            this.OnEmotionEnter(emotion.code);
        }
        this.OnCloseClick();
    }
    public void Show(OnEmotionEnter callback)
    {
        // Replaces any earlier callback; it stays set after closing until the next Show.
        this.OnEmotionEnter = callback;
        this.panel.SetActive(true);
        this.transparent.SetActive(true);
    }
    public bool IsEmotion(string content)
    {
        if (this.emotionCodes.ContainsKey(content))
        {
            return true;
        }
        return false;
    }
    public Sprite GetEmotionSprite(string code)
    {
        if (string.IsNullOrEmpty(code))
        {
            return null;
        }
        // Rejects any code over four characters before the lookup, whereas IsEmotion checks the
        // dictionary alone.
        if (code.Length > 4)
        {
            return null;
        }
        if (this.emotionCodes.ContainsKey(code))
        {
            return this.emotionCodes[code];
        }
        return null;
    }
    public void OnCloseClick()
    {
        this.panel.SetActive(false);
        this.transparent.SetActive(false);
    }

}
