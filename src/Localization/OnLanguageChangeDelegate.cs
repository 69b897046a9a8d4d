/*
 * Callback type with no parameters and no return value.
 */
namespace Localization
{
    public delegate void OnLanguageChangeDelegate();
}
