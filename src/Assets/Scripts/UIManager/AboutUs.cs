/*
 * Popup class with no members of its own; all of its behaviour comes from SingletonPopup.
 */
using ABIPlugins;

public class AboutUs : SingletonPopup<AboutUs>
{
}
