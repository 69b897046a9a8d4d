/*
 * Popup that shows gained VIP points with a plus sign and thousands separators, such as +1,500 in
 * an English culture.
 */
using ABIPlugins;
using UnityEngine.UI;

public class DialogGetVipPoint : SingletonPopup<DialogGetVipPoint>
{
	public Text txtVipPoint;

	public void Show(int vipPoint)
	{
		txtVipPoint.text = "+" + vipPoint.ToString("n0");
		Show(null, true, null);
	}
}
