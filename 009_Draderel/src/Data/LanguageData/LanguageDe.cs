/*
 * Declares an empty internal class whose constructor does nothing.
 */
namespace Draderel.Data.LanguageData
{
    class LanguageDe
    {
        public LanguageDe()
        {
            
        }
    }
}
