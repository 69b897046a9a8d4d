/*
 * Every frame, rewrites txtTotalDame with a thousands-separated damage total taken from one of
 * three sources: the clan boss controller, mgBossController when bossType is 1, or else
 * ItemManager.totalDameInTurn.
 */
using UnityEngine;
using UnityEngine.UI;

public class DameInTurn : MonoBehaviour
{
	public MGBossController mgBossController;

	public Text txtTotalDame;

	public bool isClanBoss;

	private void Update()
	{
		if (isClanBoss)
		{
			// Only this branch formats the long sum directly; the other two cast to int first.
			txtTotalDame.text = Singleton<DungRequestBehaviour>.Instance.SumLongArray(GameManager.Instance.clanBossController.Multi_GetDamageTaken()).ToString("N0");
		}
		else if (GAMESTATE.bossWorld.bossType == 1)
		{
			txtTotalDame.text = ((int)Singleton<DungRequestBehaviour>.Instance.SumLongArray(mgBossController.Multi_GetDamageTaken())).ToString("N0");
		}
		else
		{
			txtTotalDame.text = ((int)ItemManager.totalDameInTurn).ToString("N0");
		}
	}
}
