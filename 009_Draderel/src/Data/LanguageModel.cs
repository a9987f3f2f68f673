/*
 * Looks up localized strings from one resource set and switches the current thread's UI and
 * formatting cultures to a chosen language. GetText reads the key from the ResourceManager. If
 * that throws and no fallback is used, it logs the error, re-applies the remembered language
 * through Change when the thread's cultures differ from it, and retries the lookup once. Change
 * and ShouldTryToChangeLangurage both normalize language codes with GetSpecificLanguage and share
 * the activeLanguage field.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using Draderel.Common.Logging;

namespace Draderel.Data
{
    public static class LanguageModel
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("Draderel.WinFormstrings", typeof(FormMain).Assembly);
        /// <summary>
        /// Holds the last code passed to Change as given (for example "en", not "en-US"). It starts
        /// as German, and GetText re-applies it after a failed lookup.
        /// </summary>
        private static string activeLanguage = "de-DE";

        public static string GetText(string key, string fallback = null)
        {
            string result = string.Empty;
            try
            {
                // GetString chooses the resource set from the calling thread's CurrentUICulture,
                // so the culture set on this thread decides which text comes back.
                result = ResourceManager.GetString(key);
            }
            catch (System.Exception ex)
            {
                if (fallback.HasContent())
                    return fallback;

                string msg = ex.Message;
                Log.Warning("Can't get localized string for \"{0}\" from language file: {1}", key, msg);

                if (ShouldTryToChangeLangurage())
                {
                    CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
                    CultureInfo currentUICulture = Thread.CurrentThread.CurrentUICulture;
                    Log.Warning("Current Culture: {0}, UiCulture: {1}", currentCulture, currentUICulture);

                    Log.Warning("Trying to set cultures to current lang {2}", key, msg, activeLanguage);
                    if (Change(activeLanguage))
                    {
                        try
                        {
                            result = ResourceManager.GetString(key);
                        }
                        catch (System.Exception e)
                        {
                            Log.Warning("Still can't get localized string for \"{0}\" from language file: {1}", key, e.Message);
                        }
                    }
                }
            }

            // When nothing usable is found, the key itself is returned, so the caller still gets a
            // visible placeholder.
            if (!result.HasContent())
                return key;

            // Turns the literal backslash-r backslash-n sequences stored in resources into a real
            // line break.
            return result.Replace("\\r\\n", "\r\n");
        }

        private static bool ShouldTryToChangeLangurage()
        {
            string specificLanguage = GetSpecificLanguage(activeLanguage);
            // Returns true when either culture differs. For example, with activeLanguage "en", UI
            // culture "en-US" and Culture "de-DE", it returns true.
            return Thread.CurrentThread.CurrentUICulture.Name != specificLanguage || Thread.CurrentThread.CurrentCulture.Name != specificLanguage;
        }

        public static bool Change(string lang)
        {
            bool result = false;

            // activeLanguage keeps the raw code, but the thread receives the normalized one.
            string spec = GetSpecificLanguage(lang);
            activeLanguage = lang;

            if (Thread.CurrentThread.CurrentUICulture.Name != spec)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(spec);
                result = true;
            }
            if (Thread.CurrentThread.CurrentCulture.Name != spec)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(spec);
                result = true;
            }
            // Returns true if at least one culture was changed, so a second call with the same
            // code returns false. Only the calling thread is affected.
            return result;
        }

        private static string GetSpecificLanguage(string lang)
        {
            switch (lang)
            {
                case "de-DE":
                case "de":
                    return "de-DE";
                case "en-US":
                case "en":
                    return "en-US";
                case "fr-FR":
                case "fr":
                    return "fr-FR";
                case "es-ES":
                case "es":
                    return "es-ES";
                default:
                    // Any unlisted code, such as "it", and a null code both map to German.
                    return "de-DE";
            }
        }
    }
}
