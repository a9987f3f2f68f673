/*
 * Opens a wait form (FormWait) over an optional parent form through DevExpress's static
 * SplashScreenManager, and sets its caption and description. Hide closes it again. Show catches
 * its own failures and logs them verbosely.
 */
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using DevExpress.XtraSplashScreen;
using System;
using System.Windows.Forms;

namespace Draderel.Forms
{
    internal static class FormWaitScreen
    {
        public static void Show(Form parent = null, string text = null, string header = null)
        {
            try
            {
                // disable invokation in splashscreen
                ExceptionUtils.DoCatched(() =>
                {
                    // Any open wait form is closed first, so repeated Show calls start from a
                    // fresh form.
                    SplashScreenManager.CloseForm(false);
                });

                // disable invokation in splashscreen
                ExceptionUtils.DoCatched(() =>
                {
                    SplashScreenManager.ShowForm(parent, typeof(FormWait), true, true, false);
                });

                // Default may be null if ShowForm failed inside DoCatched; the caption and
                // description are then skipped.
                if (SplashScreenManager.Default != null)
                {
                    if (!SplashScreenManager.Default.IsSplashFormVisible)
                    {
                        SplashScreenManager.Default.ShowWaitForm();
                    }

                    // A null or empty header falls back to the localized txtPleaseWait text, then
                    // txtBitteWarten, then the literal default.
                    SplashScreenManager.Default.SetWaitFormCaption((header ?? "").HasContent() ? header : Data.LanguageModel.GetText("txtPleaseWait", Data.LanguageModel.GetText("txtBitteWarten", "Bitte warten")));

                    // Without text, the form keeps its existing description.
                    if (text.HasContent())
                    {
                        SplashScreenManager.Default.SetWaitFormDescription(text);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    Log.Verbose(ex);
                });
            }
        }

        public static void Hide()
        {
            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.CloseForm(false);
            });
        }
    }
}
