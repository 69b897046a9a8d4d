/*
 * Slide-in purchase prompt: Show stores the yes and no callbacks, sets the item image and price,
 * and tweens the panel to y 0. Either button runs its callback and then snaps the panel back to
 * the position saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogBuyItem : Singleton<DialogBuyItem>
{
	public ImageChange images;

	private System.Action YesAction;
	private System.Action NoAction;
    Vector3 savePosition;
    public TextMesh goldText;

    /// <summary>
    /// True from Show until either button hides the prompt.
    /// </summary>
    public bool checkShow;
	private Transform mTransform;
	void Awake()
	{
		mTransform = transform;
	}

	void Start()
	{
        savePosition = mTransform.position;
    }

	public void Hide()
	{
        mTransform.position = savePosition;
        checkShow = false;
	}

	public void Show(int item, int gold, System.Action OnYesAction, System.Action OnNoAction = null)
	{
        checkShow = true;
        mTransform.DOMoveY(0f,0.3f).SetEase(Ease.OutBack);
		this.YesAction = OnYesAction;
		this.NoAction = OnNoAction;
        images.ChangeImage(item);

        goldText.text = gold.ToString();
	}

	public void OnClickNo()
	{
	    if (this.NoAction != null) this.NoAction();
		this.Hide();
	}

	public void OnClickYes()
	{
		if (this.YesAction != null) this.YesAction();
		this.Hide();
	}
}
