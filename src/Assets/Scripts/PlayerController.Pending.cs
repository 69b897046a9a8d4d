public partial class PlayerController
{
    public MGShipSkin currentMGShipSkin;
}
