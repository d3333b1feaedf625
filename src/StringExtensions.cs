/*
 * Lets any string key be looked up as localized text through the LanguageManager instance.
 */
using SmartLocalization;
public static class StringExtensions
{
    public static string Localize(this string key)
    {
        return LanguageManager.Instance.GetTextValue(key);
    }
}
