/*
 * Fills a mail popup with the sender, title, body and the mail timestamp converted to UTC and
 * formatted year first, then shows it.
 */
using ABIPlugins;
using UnityEngine.UI;

public class PopupOpenMail : SingletonPopup<PopupOpenMail>
{
	public Text txtFrom;
	public Text txtTitle;
	public Text txtContent;
	public Text txtTime;

	public void Show(Inbox data)
	{
		txtFrom.text = data.name;
		txtTitle.text = data.title;
		txtContent.text = data.text;
		txtTime.text = ItemManager.ConvertTimestampToUTCtime(data.time).ToString("yyyy/MM/dd HH:mm:ss");
		Show(null, true, null);
	}
}
