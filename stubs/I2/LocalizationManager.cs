// Stand-in for I2 Localization (I2.Loc): LocalizationManager. Written from the project's callers; not I2's code.
namespace I2.Loc
{
    /// <summary>The project's terms are English text, so the translation of a term is the term itself.</summary>
    public static class LocalizationManager
    {
        public static string GetTranslation(string Term)
        {
            return Term;
        }
    }
}
