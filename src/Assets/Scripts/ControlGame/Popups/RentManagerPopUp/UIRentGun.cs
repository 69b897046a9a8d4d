/*
 * Offers a rental of the current ship for crystals, for an hour or a day. Start fills the name,
 * avatar and both prices from Rentmanager's current rental. Rent1h and Rent1d set the price to
 * charge and call Button_Rent with the duration in seconds. Button_Rent asks for confirmation,
 * then charges and starts the rent, or offers the in-app store when crystals are short.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using ABIPlugins;

public class UIRentGun : SingletonPopup<UIRentGun>
{
	public Full_RentPack[] _full_rentpack;
	public Button _btnClose;
	public Image _avatar;
	public Text _price1, _price2, _name;
	private int _crystal_rent_1h, _crystal_rent_1d, _current_crystal_rent;
	private int id;
	private void Start()
	{
		_btnClose.onClick.AddListener(()=>Hide());
		// The rental id is 1-based, so id 1 maps to _full_rentpack[0].
		id = Rentmanager.instance._current_minirent._id;
		_avatar.sprite = _full_rentpack[id - 1]._avatar;
		_name.text = _full_rentpack[id - 1]._name;
		_crystal_rent_1d = Rentmanager.instance._current_minirent._price2;
		_price2.text =  _crystal_rent_1d.ToString();
		_crystal_rent_1h = Rentmanager.instance._current_minirent._price1;
		_price1.text = _crystal_rent_1h.ToString();
	}
	public void Show()
	{
		Show(null, true, null);
	}
	public void Rent1h()
	{
		// Button_Rent reads _current_crystal_rent both for the check and inside the confirm
		// callback, so this must be set first.
		_current_crystal_rent = _crystal_rent_1h;
		Button_Rent(3600);
	}
	public  void Rent1d()
	{
		_current_crystal_rent = _crystal_rent_1d;
		Button_Rent(86400);
	}
	public void Button_Rent(int time)
	{	
		if(Singleton<GoldInapp>.Instance.CheckCrystal(_current_crystal_rent))
		{
				
			ShowDialog("Are you sure you want to Rent this spaceship ?",()=>
				{	
					Singleton<GoldInapp>.Instance.UpdateCrystal(-_current_crystal_rent, SpendCrystal.Rent);
					Rentmanager.instance.Action_Rent(time);
					FirebaseAnalytics.LogEvent("RentGun","parameter",0);
					// The success dialog opens only after this popup finishes hiding.
					Hide(()=>
						ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_success)));
				});
		}
		else
		{
			ShowDialog(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_crystal), ()=>
				{	
					InApp();
				});
			
		}
	}
	public void ShowDialog(string mes, System.Action YesAction)
	{
		ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(mes, YesAction, null);
	}
	public void InApp()
	{
		ABIPlugins.SingletonPopup<DialogInapp>.Instance.Show(3);
	}
}
