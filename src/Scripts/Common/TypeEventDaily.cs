public enum TypeEventDaily
{
    INVITE_FRIEND,
    SHARE
}
