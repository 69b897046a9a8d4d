/*
 * Base for clan popups: Show registers the popup with ClanHomeManager, and Hide either starts the
 * close animation or deactivates the popup directly.
 */
using UnityEngine;

public class PopupClan : MonoBehaviour
{
	private Animator anim;
    // Start is called before the first frame update
    public virtual void Start()
    {
       anim = gameObject.GetComponent<Animator>();
    }

    public void EndAnimation()
    {
        gameObject.SetActive(false);
    }

    public virtual void Show()
    {
        ClanHomeManager.popup.Add(gameObject);
    }

    

    public virtual void Hide()
    {
        // anim stays null until Start runs. With an Animator, Hide sets "state" to 1 and leaves
        // deactivation to EndAnimation.
        if(anim != null)
        {
            anim.SetInteger("state", 1);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
