/// <summary>
/// Choices for what happens at an ad point; Nothing is the zero default.
/// </summary>
public enum AdShowAction
{
    Nothing,
    AdmobShow,
    InappPopup,
    ShowAdsRemain
}
