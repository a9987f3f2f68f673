/*
 * When the welcome page of the new-shop wizard is initialized, the shop's marketplace is looked up
 * and, for most marketplaces, a modal FormHelp dialog is shown with a German prompt offering the
 * setup documentation and the matching link. The handler reads the shared _shop field, so _shop
 * and its Market must already be set before the wizard raises PageInit for this page. Some
 * marketplaces deliberately show nothing, and unknown values only write a console message.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraWizard;
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShop : FormPopupTemplate
    {
        #region Willkommen

        /// <summary>
        /// Raised by the wizard's page initialization; the whole method runs synchronously, so the
        /// page is not usable until any help dialog shown here is closed.
        /// </summary>
        private void welcomeWizardPage1_PageInit(object sender, EventArgs e)
        {
            // This generic prompt takes the display text from Market.Name rather than from the
            // enum value, so the shown name follows whatever the market object carries. It is
            // built on every call, but only two cases below use it; all other cases pass their own
            // fixed text.
            var question = "Möchten Sie die Dokumentation zur Einrichtung einer " + _shop.Market.Name +
                            " Anbindung öffnen?\r\nWir empfehlen diese in jedem Fall als Leitfaden zu lesen!";

            // The case is chosen by MarketplaceName, not by Name; the two can differ, so a market
            // whose Name was changed still lands on the link of its enum value.
            switch (_shop.Market.MarketplaceName)
            {
                // Each documented case follows the same pattern: a fixed prompt with the line
                // break after the marketplace name, plus one link, shown with ShowDialog so
                // execution waits here until the user closes the dialog.
                case Marketplaces.Crowdfox:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Crowdfox Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokurowdfox").ShowDialog();
                    break;
                case Marketplaces.DaWanda:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer DaWanda Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokudawanda").ShowDialog();
                    break;
                case Marketplaces.Kaufland:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Kaufland Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/kaufland").ShowDialog();
                    break;
                case Marketplaces.Hood:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Hood Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokuhood").ShowDialog();
                    break;
                case Marketplaces.Idealo:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Idealo Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/idealo").ShowDialog();
                    break;
                case Marketplaces.AllYouNeed:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Allyouneed Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokuallyouneed").ShowDialog();
                    break;
                case Marketplaces.Rakuten:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Rakuten Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokurakuten").ShowDialog();
                    break;
                case Marketplaces.Ricardo:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Ricardo Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokuricardo").ShowDialog();
                    break;
                case Marketplaces.Shopgate:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Shopgate Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokushopgate").ShowDialog();
                    break;
                case Marketplaces.CDiscount:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer CDiscount Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokucdiscount").ShowDialog();
                    break;
                case Marketplaces.Wish:
                    // The prompt text here uses a lower-case spelling, so it does not match the
                    // enum member's spelling exactly.
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer wish Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokuwish").ShowDialog();
                    break;
                case Marketplaces.Check24:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer check24 Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/check24").ShowDialog();
                    break;
                case Marketplaces.Etsy:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer Etsy Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/etsy").ShowDialog();
                    break;
                case Marketplaces.ManoMano:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer ManoMano Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/dokumanomano").ShowDialog();
                    break;
                // Unlike the cases above, this case and the next use the shared question, so their
                // prompt shows Market.Name and breaks the line before the recommendation sentence.
                case Marketplaces.Rewe:
                    new FormHelp(question, "http://docs.example/dokurewe").ShowDialog();
                    break;
                case Marketplaces.Imn:
                    new FormHelp(question, "http://docs.example/dokuimn").ShowDialog();
                    break;
                // The prompt names a different label than the enum member, so what the user reads
                // is not derived from the case value.
                case Marketplaces.Fashion:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer check24 Fashion Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/fashion").ShowDialog();
                    break;
                case Marketplaces.OttoMarket:
                    new FormHelp("Möchten Sie die Dokumentation zur Einrichtung einer OTTO Market Anbindung\r\n" +
                                 "öffnen? Wir empfehlen diese in jedem Fall als Leitfaden zu lesen!", "http://docs.example/ottomarket").ShowDialog();
                    break;
                // These marketplaces intentionally show no help dialog. Listing them as explicit
                // empty cases keeps them out of the default branch, so they do not trigger the
                // console message below.
                case Marketplaces.Erm:
                    break;
                case Marketplaces.Otto:
                    break;
                case Marketplaces.PriceMinister:
                    break;
                case Marketplaces.ShoppingCom:
                    break;
                case Marketplaces.Pixmania:
                    break;
                // Also silent: no documentation dialog is offered for this marketplace during the
                // welcome step.
                case Marketplaces.Amazon:
                    break;
                // Any enum value not listed above ends up here, for example a newly added
                // marketplace. Only a console line is written and no dialog appears, so the wizard
                // continues normally; adding a case above is required to offer documentation for
                // it.
                default:
                    Console.WriteLine("WizzardNewShop.welcomeWizardPage1_PageInit Marketplaces is missing");
                    break;
            }

        }
        #endregion


    }
}
