/*
 * Fourteen languages numbered 0 to 13 in declared order. Inserting a member renumbers every later
 * one.
 */
namespace Localization
{
    public enum LanguageSetting
    {
        English,
        Indonesian,
        Portuguese,
        Japanese,
        Chinese,
        Spanish,
        Russian,
        Korean,
        Italian,
        German,
        French,
        Vietnamese,
        Thai,
        Turkish
    }
}
