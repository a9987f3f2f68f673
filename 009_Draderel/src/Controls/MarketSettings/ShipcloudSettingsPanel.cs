/*
 * Loads, edits and saves the Shipcloud settings of one shop in a settings panel: the workstation
 * rule for labels, weight handling, the pickup date, which carriers may be used, which carriers
 * have their own contract, and the bank data for cash on delivery. The constructor builds a
 * logistics connector from the shop and stores the carriers it reports in allowedLogistikerList.
 * LoadSettings copies values from ShipcloudShopSettings into the controls, attaches handlers that
 * keep the checkbox groups consistent, and enables only the carrier boxes that match that list.
 * SaveSettings writes the control states back into the settings object held in _settings, so
 * LoadSettings has to run first. The finishInitialLoading flag separates boxes ticked during
 * loading from boxes ticked by the user, and only user clicks ask the per-carrier contract
 * question.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Utils;

namespace Draderel.Controls.MarketSettings
{
    internal partial class ShipcloudSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Overrides the base panel's market key with Shipcloud. The property has no setter, so the
        /// value is fixed when the panel is created.
        /// </summary>
        public override Marketplaces Market { get; } = Marketplaces.Shipcloud;

        /// <summary>
        /// Typed settings object set by LoadSettings. It is null until LoadSettings runs.
        /// SaveSettings dereferences it and the parcel button passes it on, so both depend on
        /// LoadSettings having been called.
        /// </summary>
        private ShipcloudShopSettings _settings;
        /// <summary>
        /// False while LoadSettings fills the controls and set to true as its last step. The
        /// carrier checkbox handlers test it, so boxes ticked from stored settings do not open the
        /// contract question or change the user-managed account list.
        /// </summary>
        private bool finishInitialLoading;
        /// <summary>
        /// Shop given to the constructor. It is kept for the shipping-method dialog that
        /// btnTriggerVersandarten_Click opens.
        /// </summary>
        private Shop _shop;

        /// <summary>
        /// Alle nutzbaren Logistiker (egal ob hinterlegtes eigenes Konto oder shipcloud-Vokonstenverarbeitung)
        /// </summary>
        private List<ILogistiker> allowedLogistikerList = new List<ILogistiker>();
        /// <summary>
        /// Alle Logistiker für die ein eigenes Konto hinterlegt wurde
        /// </summary>
        private List<string> logistikerWithUserManagedAccountsList = new List<string>();

        /// <summary>
        /// Builds the controls and then asks the connector for carriers. This has to happen before
        /// LoadSettings, because LoadSettings enables carrier boxes only for entries in
        /// allowedLogistikerList. If the connector fails in OnCreate, the constructor returns early
        /// and the list stays empty. LoadSettings then leaves every carrier box disabled and
        /// unticked.
        /// </summary>
        internal ShipcloudSettingsPanel(Shop shop)
        {
            try
            {
                // Creates all designer controls. Every field the other methods use is assigned
                // here, so a failure at this point leaves the panel unusable.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The exception is logged as a warning before the user sees a generic localized
                // message about the failed initialization.
                Log.Warning(ex);

                ExceptionUtils.DoCatched(
                    () => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); },
                    warnOnUnexpected: false);
                Application.Exit();
            }

            // _shop is assigned before the connector calls, so it is set even when the method
            // returns early below. The shipping-method dialog depends on it.
            _shop = shop;

            // The connector is created from the shop's UnicornShop value. OnCreate has to succeed
            // before GetCarriers is called, because a failure ends the constructor first.
            var logistikanConnector = LogisticanConnectors.Create(shop.UnicornShop);

            try
            {
                // Any exception from OnCreate is caught and dropped without a message. The panel
                // still appears, but no carrier can be chosen.
                logistikanConnector.OnCreate();
            }
            catch
            {
                return;
            }

            // Carriers are delivered through callbacks rather than a return value. The success
            // callback replaces the initial empty list, and the error callback leaves it as it
            // was.
            logistikanConnector.GetCarriers(
                success: (carries) =>
                {
                    // The list is replaced, not appended to, so it holds exactly the carriers of
                    // the successful result. LoadSettings reads whatever the list contains when it
                    // runs.
                    allowedLogistikerList = carries;
                },
                error: (errors) =>
                {
                    // Collects every error message, one per line, into a single message box. For
                    // example, errors with messages A and B produce the text A and B on two lines,
                    // each ended by the line break from AppendLine.
                    var builder = new StringBuilder();

                    foreach (var error in errors)
                    {
                        builder.AppendLine(error.Message);
                    }

                    MessageBoxUnicorn.Show(builder.ToString());
                });
        }

        /// <summary>
        /// Converts the generic settings to ShipcloudShopSettings and fills the controls in a fixed
        /// order: simple flags, pickup handlers, the stored pickup value, carrier boxes, the stored
        /// carrier selection, and bank data. Handlers that must not react to loaded values are
        /// attached after the value is assigned or are guarded by finishInitialLoading. The pickup
        /// handlers are attached before their values are assigned, so restoring the pickup value
        /// already runs their clean-up.
        /// </summary>
        public override void LoadSettings(ShopSettings settings)
        {
            // From here on, every read and write of Shipcloud settings in this panel goes through
            // the object held in _settings, and SaveSettings writes into that same object.
            _settings = settings.To<ShipcloudShopSettings>();

            // The folder hint below is attached after the stored value is assigned. Loading a
            // stored true therefore shows no message, and only later changes to ticked do.
            cheWorkspace.Checked = _settings.LogisticanConsiderWorkstation;
            cheWorkspace.CheckStateChanged += (sender, args) =>
            {
                if (cheWorkspace.Checked)
                {
                    MessageBoxUnicorn.Show(
@"Hinweis: Auf jedem PC der die Versandlabelerzeugung nutzen möchte
muss folgender Ordner existieren:

C:\templabel\

Bitte erstellen Sie diesen Ordner jetzt auf allen entsprechenden PCs.");
                }
            };

            // cheDontShowWeight is the inverse of the stored flag. A stored LogisticanShowWeight
            // of false appears as a ticked box, and SaveSettings inverts it back.
            cheFallbackWeight.Checked = _settings.LogisticanSetWeightMinimum100Gramm;
            cheDontShowWeight.Checked = !_settings.LogisticanShowWeight;
            // cheDontShowWeight and cheClearWeight exclude each other: ticking one unticks the
            // other. Unticking never touches the partner, so both can end up unticked.
            cheDontShowWeight.CheckStateChanged += (sender, args) =>
            {
                if (cheDontShowWeight.Checked)
                {
                    cheClearWeight.Checked = false;
                }
            };
            // The stored clear-weight value is assigned before its handler exists. Loading
            // therefore does not untick cheDontShowWeight, and the exclusion applies only to later
            // changes.
            cheClearWeight.Checked = _settings.LogisticanClearWeight;
            cheClearWeight.CheckStateChanged += (sender, args) =>
            {
                if (cheClearWeight.Checked)
                {
                    cheDontShowWeight.Checked = false;
                }
            };

            // The pickup options None, Today, NextDay, NextButOneDay and Specific behave like
            // radio buttons. Each of the first four, when ticked, unticks the other four options
            // and all six weekday boxes, because weekdays only belong to Specific. Unticking an
            // option does nothing, so the user can leave no option ticked. SaveSettings then keeps
            // the previously stored pickup value.
            chePickupNone.CheckStateChanged += (sender, args) =>
            {
                if (chePickupNone.Checked)
                {
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = false;

                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };
            // Same-day pickup applies the same exclusive rule and clears every other option and
            // all weekdays.
            chePickupToday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupToday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = false;

                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };
            // Next-day pickup clears the other options and all weekday boxes in the same way.
            chePickupNextDay.CheckStateChanged += (sender, args) =>
            {
                if (chePickupNextDay.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = false;

                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };
            // The day-after-next option follows the same exclusive rule as the other fixed
            // options.
            chePickupNextButOneDay.CheckStateChanged += (sender, args) =>
            {
                if (chePickupNextButOneDay.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupSpecific.Checked = false;

                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };

            // Ticking Specific clears the four fixed options but keeps the weekday boxes, since
            // they belong to it. Unticking Specific leaves any weekday ticks in place, but they
            // are saved only while Specific is ticked.
            chePickupSpecific.CheckStateChanged += (sender, args) =>
            {
                if (chePickupSpecific.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                }
            };

            // Ticking a weekday implies Specific. It clears the four fixed options and ticks
            // chePickupSpecific, whose own handler also runs if the box was unticked. Unticking a
            // weekday leaves Specific ticked, so Specific with no weekday at all is a reachable
            // state.
            chePickupMonday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupMonday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;

                    chePickupSpecific.Checked = true;
                }
            };
            // Tuesday follows the Monday rule: it clears the fixed options and forces Specific.
            chePickupTuesday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupTuesday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;

                    chePickupSpecific.Checked = true;
                }
            };
            // Wednesday follows the Monday rule: it clears the fixed options and forces Specific.
            chePickupWednesday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupWednesday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;

                    chePickupSpecific.Checked = true;
                }
            };
            // Thursday follows the Monday rule: it clears the fixed options and forces Specific.
            chePickupThursday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupThursday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;

                    chePickupSpecific.Checked = true;
                }
            };
            // Friday follows the Monday rule: it clears the fixed options and forces Specific.
            chePickupFriday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupFriday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;

                    chePickupSpecific.Checked = true;
                }
            };
            // Saturday follows the Monday rule. No Sunday box exists, so only six weekday flags
            // are shown and saved.
            chePickupSaturday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupSaturday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;

                    chePickupSpecific.Checked = true;
                }
            };

            // One pickup box is ticked from the stored enum, and the handlers above clear the
            // rest. For example, a stored NextDay ticks chePickupNextDay, whose handler unticks
            // None, Today, NextButOneDay, Specific and all weekdays. An enum value outside these
            // five cases ticks nothing here.
            var pickupEnum = _settings.LogisticanPickup;
            switch (pickupEnum)
            {
                case ShopSettings.LogisticanPickupEnum.DisabledPickup:
                    chePickupNone.Checked = true;
                    break;
                case ShopSettings.LogisticanPickupEnum.Today:
                    chePickupToday.Checked = true;
                    break;
                case ShopSettings.LogisticanPickupEnum.NextDay:
                    chePickupNextDay.Checked = true;
                    break;
                case ShopSettings.LogisticanPickupEnum.NextButOneDay:
                    chePickupNextButOneDay.Checked = true;
                    break;
                case ShopSettings.LogisticanPickupEnum.Specific:
                    chePickupSpecific.Checked = true;
                    break;
            }

            // Stored weekday flags are restored only when Specific was restored. Ticking a weekday
            // here runs its handler, which keeps Specific ticked and clears the fixed options
            // again. A weekday flag stored as false assigns false and leaves the box unticked.
            if (chePickupSpecific.Checked)
            {
                chePickupMonday.Checked = _settings.LogisticanPickupNextMonday;
                chePickupTuesday.Checked = _settings.LogisticanPickupNextTuesday;
                chePickupWednesday.Checked = _settings.LogisticanPickupNextWednesday;
                chePickupThursday.Checked = _settings.LogisticanPickupNextThursday;
                chePickupFriday.Checked = _settings.LogisticanPickupNextFriday;
                chePickupSaturday.Checked = _settings.LogisticanPickupNextSaturday;
            }

            // Every carrier box starts unticked and disabled. A box becomes usable only if a
            // carrier from allowedLogistikerList matches it in the loop below. If that list is
            // empty, all fourteen carrier boxes stay disabled.
            cheDHL.Checked = false;
            cheDHL.Enabled = false;
            cheUPS.Checked = false;
            cheUPS.Enabled = false;
            cheHermes.Checked = false;
            cheHermes.Enabled = false;
            cheGLS.Checked = false;
            cheGLS.Enabled = false;
            cheDPD.Checked = false;
            cheDPD.Enabled = false;
            cheIloxx.Checked = false;
            cheIloxx.Enabled = false;
            cheFedEx.Checked = false;
            cheFedEx.Enabled = false;
            cheLiefery.Checked = false;
            cheLiefery.Enabled = false;
            cheDP.Checked = false;
            cheDP.Enabled = false;
            cheParcelOne.Checked = false;
            cheParcelOne.Enabled = false;
            cheDhlExpress.Checked = false;
            cheDhlExpress.Enabled = false;
            chePacketa.Checked = false;
            chePacketa.Enabled = false;
            cheCargoInternational.Checked = false;
            cheCargoInternational.Enabled = false;
            cheTnt.Checked = false;
            cheTnt.Enabled = false;

            // The handlers below add carrier names to this list and remove them from it, and
            // SaveSettings writes it back. The names are fixed strings such as DHL, iloxx,
            // ParcelOne, DHLExpress and Dp. They are the same strings SaveSettings uses for the
            // allowed selection, and List Contains compares them case-sensitively.
            logistikerWithUserManagedAccountsList = _settings.LogistikerWithUserManagedAccounts;

            // For each reported carrier, every IsLogistiker test runs on its own (plain if, not
            // else-if), so one name could enable more than one box. A matching test enables the
            // box and attaches its change handler. A carrier that matches no test is ignored.
            foreach (var logistiker in allowedLogistikerList)
            {
                if (new DHL().IsLogistiker(logistiker.Name))
                {
                    // Enabling and attaching the handler happen in the same step, so a box that
                    // stays disabled never gets a handler.
                    cheDHL.Enabled = true;
                    // Nur Änderungen des Nutzers abfangen!
                    cheDHL.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheDHL.Checked)
                            {
                                // Ticking the box asks whether the user has a separate contract
                                // with the carrier that is already stored in shipcloud. If the
                                // dialog returns DialogResult.OK, the key is added once, guarded
                                // by Contains. Any other result removes the key. The box stays
                                // ticked either way, because the answer decides only the account
                                // type, not whether the carrier is allowed.
                                if (MessageBoxUnicornWithButtons.Show(
                                        true
                                        , "Ja"
                                        , "Nein"
                                        , "Eigene Vertragsdaten hinterlegt"
                                        , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit DHL, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker DHL und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("DHL"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("DHL");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("DHL"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("DHL");
                                    }
                                }
                            }
                            else
                            {
                                // Unticking drops the own-contract entry, so ticking the box again
                                // asks the question anew.
                                if (logistikerWithUserManagedAccountsList.Contains("DHL"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("DHL");
                                }
                            }
                        }
                    };
                }
                // UPS uses the same pattern as DHL, with the key UPS.
                if (new UPS().IsLogistiker(logistiker.Name))
                {
                    cheUPS.Enabled = true;
                    cheUPS.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheUPS.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit UPS, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker UPS und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("UPS"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("UPS");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("UPS"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("UPS");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("UPS"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("UPS");
                                }
                            }
                        }
                    };
                }
                // Hermes uses the same pattern as DHL, with the key Hermes.
                if (new Hermes().IsLogistiker(logistiker.Name))
                {
                    cheHermes.Enabled = true;
                    cheHermes.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheHermes.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit Hermes, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker Hermes und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("Hermes"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("Hermes");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("Hermes"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("Hermes");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("Hermes"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("Hermes");
                                }
                            }
                        }
                    };
                }
                // GLS uses the same pattern as DHL, with the key GLS.
                if (new GLS().IsLogistiker(logistiker.Name))
                {
                    cheGLS.Enabled = true;
                    cheGLS.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheGLS.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit GLS, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker GLS und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("GLS"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("GLS");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("GLS"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("GLS");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("GLS"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("GLS");
                                }
                            }
                        }
                    };
                }
                // DPD uses the same pattern as DHL, with the key DPD.
                if (new DPD().IsLogistiker(logistiker.Name))
                {
                    cheDPD.Enabled = true;
                    cheDPD.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheDPD.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit DPD, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker DPD und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("DPD"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("DPD");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("DPD"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("DPD");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("DPD"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("DPD");
                                }
                            }
                        }
                    };
                }
                // iloxx uses the same pattern, with the lowercase key iloxx. Because Contains is
                // case-sensitive, a stored Iloxx would not be found or removed here.
                if (new ILoxx().IsLogistiker(logistiker.Name))
                {
                    cheIloxx.Enabled = true;
                    cheIloxx.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheIloxx.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit iloxx, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker iloxx und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("iloxx"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("iloxx");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("iloxx"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("iloxx");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("iloxx"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("iloxx");
                                }
                            }
                        }
                    };
                }
                // FedEx uses the same pattern, with the key FedEx.
                if (new FedEx().IsLogistiker(logistiker.Name))
                {
                    cheFedEx.Enabled = true;
                    cheFedEx.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {

                            if (cheFedEx.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit FedEx, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker FedEx und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("FedEx"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("FedEx");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("FedEx"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("FedEx");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("FedEx"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("FedEx");
                                }
                            }
                        }
                    };
                }
                // Liefery uses the same pattern, with the key Liefery.
                if (new Liefery().IsLogistiker(logistiker.Name))
                {
                    cheLiefery.Enabled = true;
                    cheLiefery.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheLiefery.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit Liefery, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker Liefery und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("Liefery"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("Liefery");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("Liefery"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("Liefery");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("Liefery"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("Liefery");
                                }
                            }
                        }
                    };
                }
                // PARCEL.ONE uses the same pattern. The question shows the carrier's spelling with
                // a dot, but the stored key is ParcelOne, matching what SaveSettings writes.
                if (new ParcelOne().IsLogistiker(logistiker.Name))
                {
                    cheParcelOne.Enabled = true;
                    cheParcelOne.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheParcelOne.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit PARCEL.ONE, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker PARCEL.ONE und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("ParcelOne"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("ParcelOne");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("ParcelOne"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("ParcelOne");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("ParcelOne"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("ParcelOne");
                                }
                            }
                        }
                    };
                }
                // DHL Express has its own box and key, DHLExpress, separate from DHL. Its question
                // stresses the difference, so a contract for one does not mark the other.
                if (new DHLExpress().IsLogistiker(logistiker.Name))
                {
                    cheDhlExpress.Enabled = true;
                    cheDhlExpress.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheDhlExpress.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit DHL Express (nicht DHL, sondern DHL Express!), es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker DHL Express und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("DHLExpress"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("DHLExpress");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("DHLExpress"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("DHLExpress");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("DHLExpress"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("DHLExpress");
                                }
                            }
                        }
                    };
                }
                // TNT uses the same pattern, with the key TNT.
                if (new TNT().IsLogistiker(logistiker.Name))
                {
                    cheTnt.Enabled = true;
                    cheTnt.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheTnt.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit TNT, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker TNT und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("TNT"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("TNT");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("TNT"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("TNT");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("TNT"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("TNT");
                                }
                            }
                        }
                    };
                }
                // Packeta uses the same pattern, with the key Packeta.
                if (new Packeta().IsLogistiker(logistiker.Name))
                {
                    chePacketa.Enabled = true;
                    chePacketa.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (chePacketa.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit Packeta, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker Packeta und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("Packeta"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("Packeta");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("Packeta"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("Packeta");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("Packeta"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("Packeta");
                                }
                            }
                        }
                    };
                }
                // CargoInternational uses the same pattern, with the key CargoInternational.
                if (new CargoInternational().IsLogistiker(logistiker.Name))
                {
                    cheCargoInternational.Enabled = true;
                    cheCargoInternational.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheCargoInternational.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit CargoInternational, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker CargoInternational und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("CargoInternational"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("CargoInternational");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("CargoInternational"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("CargoInternational");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("CargoInternational"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("CargoInternational");
                                }
                            }
                        }
                    };
                }
                // Deutsche Post is named by its full namespace here and in the restore loop. Its
                // stored key is the short string Dp, which SaveSettings also uses.
                if (new Common.Exchange.Logistiker.DeutschePost().IsLogistiker(logistiker.Name))
                {
                    cheDP.Enabled = true;
                    cheDP.CheckStateChanged += (sender, args) =>
                    {
                        if (finishInitialLoading)
                        {
                            if (cheDP.Checked)
                            {
                                if (MessageBoxUnicornWithButtons.Show(
                                    true
                                    , "Ja"
                                    , "Nein"
                                    , "Eigene Vertragsdaten hinterlegt"
                                    , "Haben Sie einen eigenen Vertrag (= gesonderten Vertrag mit der Deutschen Post, es ist nicht der mit shipcloud gemeint)\r\nmit dem Logistiker Deutsche Post und diese Vertragsdaten bereits vorab in shipcloud hinterlegt ?") == DialogResult.OK)
                                {
                                    if (!logistikerWithUserManagedAccountsList.Contains("Dp"))
                                    {
                                        logistikerWithUserManagedAccountsList.Add("Dp");
                                    }
                                }
                                else
                                {
                                    if (logistikerWithUserManagedAccountsList.Contains("Dp"))
                                    {
                                        logistikerWithUserManagedAccountsList.Remove("Dp");
                                    }
                                }
                            }
                            else
                            {
                                if (logistikerWithUserManagedAccountsList.Contains("Dp"))
                                {
                                    logistikerWithUserManagedAccountsList.Remove("Dp");
                                }
                            }
                        }
                    };
                }
            }

            // Restores the stored selection. Each stored name runs through an else-if chain, so
            // only the first matching carrier counts, and its box is ticked only if it was enabled
            // above. finishInitialLoading is still false, so no question is asked and the
            // user-managed list stays as loaded. For example, a stored DHL that the connector did
            // not report leaves cheDHL disabled and unticked, and the next SaveSettings omits DHL
            // from the allowed list.
            foreach (var logistiker in _settings.LogisticanAllowedLogistiker)
            {
                if (new DHL().IsLogistiker(logistiker))
                {
                    if (cheDHL.Enabled)
                    {
                        cheDHL.Checked = true;
                    }
                }
                else if (new UPS().IsLogistiker(logistiker))
                {
                    if (cheUPS.Enabled)
                    {
                        cheUPS.Checked = true;
                    }
                }
                else if (new Hermes().IsLogistiker(logistiker))
                {
                    if (cheHermes.Enabled)
                    {
                        cheHermes.Checked = true;
                    }
                }
                else if (new GLS().IsLogistiker(logistiker))
                {
                    if (cheGLS.Enabled)
                    {
                        cheGLS.Checked = true;
                    }
                }
                else if (new DPD().IsLogistiker(logistiker))
                {
                    if (cheDPD.Enabled)
                    {
                        cheDPD.Checked = true;
                    }
                }
                else if (new ILoxx().IsLogistiker(logistiker))
                {
                    if (cheIloxx.Enabled)
                    {
                        cheIloxx.Checked = true;
                    }
                }
                else if (new FedEx().IsLogistiker(logistiker))
                {
                    if (cheFedEx.Enabled)
                    {
                        cheFedEx.Checked = true;
                    }
                }
                else if (new Liefery().IsLogistiker(logistiker))
                {
                    if (cheLiefery.Enabled)
                    {
                        cheLiefery.Checked = true;
                    }
                }
                else if (new Common.Exchange.Logistiker.DeutschePost().IsLogistiker(logistiker))
                {
                    if (cheDP.Enabled)
                    {
                        cheDP.Checked = true;
                    }
                }
                else if (new ParcelOne().IsLogistiker(logistiker))
                {
                    if (cheParcelOne.Enabled)
                    {
                        cheParcelOne.Checked = true;
                    }
                }
                else if (new DHLExpress().IsLogistiker(logistiker))
                {
                    if (cheDhlExpress.Enabled)
                    {
                        cheDhlExpress.Checked = true;
                    }
                }
                else if (new Packeta().IsLogistiker(logistiker))
                {
                    if (chePacketa.Enabled)
                    {
                        chePacketa.Checked = true;
                    }
                }
                else if (new CargoInternational().IsLogistiker(logistiker))
                {
                    if (cheCargoInternational.Enabled)
                    {
                        cheCargoInternational.Checked = true;
                    }
                }
                else if (new TNT().IsLogistiker(logistiker))
                {
                    if (cheTnt.Enabled)
                    {
                        cheTnt.Checked = true;
                    }
                }
            }

            // Bank data for cash on delivery is copied as plain text. The IBAN is not checked on
            // load. The check runs only through the Validating handler when the field is left.
            txeInhaber.Text = _settings.NnInhaber;
            txeBank.Text = _settings.NnBank;
            txeIban.Text = _settings.NnIban;
            txeBic.Text = _settings.NnBic;

            // Set last, so everything above counts as loading, and from here on the carrier
            // handlers react to user changes. Nothing in this class sets it back to false.
            finishInitialLoading = true;
        }

        /// <summary>
        /// Copies the control states into _settings and depends on LoadSettings having set that
        /// field. The pickup checks run one after another, so if several options were ticked the
        /// last one, Specific, wins. If none is ticked, LogisticanPickup keeps its previous value.
        /// </summary>
        public override void SaveSettings()
        {
            _settings.LogisticanConsiderWorkstation = cheWorkspace.Checked;
            _settings.LogisticanSetWeightMinimum100Gramm = cheFallbackWeight.Checked;
            // Inverted back, matching the inversion in LoadSettings: a ticked cheDontShowWeight
            // stores LogisticanShowWeight as false.
            _settings.LogisticanShowWeight = !cheDontShowWeight.Checked;
            _settings.LogisticanClearWeight = cheClearWeight.Checked;

            if (chePickupNone.Checked)
            {
                _settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.DisabledPickup;
            }
            if (chePickupToday.Checked)
            {
                _settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.Today;
            }
            if (chePickupNextDay.Checked)
            {
                _settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.NextDay;
            }
            if (chePickupNextButOneDay.Checked)
            {
                _settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.NextButOneDay;
            }
            if (chePickupSpecific.Checked)
            {
                _settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.Specific;
            }

            // Weekday flags are written only in Specific mode. In the other modes the weekday
            // flags already in the settings are left as they were.
            if (chePickupSpecific.Checked)
            {
                _settings.LogisticanPickupNextMonday = chePickupMonday.Checked;
                _settings.LogisticanPickupNextTuesday = chePickupTuesday.Checked;
                _settings.LogisticanPickupNextWednesday = chePickupWednesday.Checked;
                _settings.LogisticanPickupNextThursday = chePickupThursday.Checked;
                _settings.LogisticanPickupNextFriday = chePickupFriday.Checked;
                _settings.LogisticanPickupNextSaturday = chePickupSaturday.Checked;
            }

            // The allowed carrier list is rebuilt from scratch from the ticked boxes, using the
            // same key strings as the user-managed list. Disabled boxes are unticked by
            // LoadSettings and cannot be ticked by the user, so only carriers the connector
            // reported can appear. For example, ticking DHL and Deutsche Post gives the list DHL,
            // Dp in that order.
            var selectedLogistikerList = new List<string>();
            if (cheDHL.Checked)
            {
                selectedLogistikerList.Add("DHL");
            }
            if (cheUPS.Checked)
            {
                selectedLogistikerList.Add("UPS");
            }
            if (cheHermes.Checked)
            {
                selectedLogistikerList.Add("Hermes");
            }
            if (cheGLS.Checked)
            {
                selectedLogistikerList.Add("GLS");
            }
            if (cheDPD.Checked)
            {
                selectedLogistikerList.Add("DPD");
            }
            if (cheIloxx.Checked)
            {
                selectedLogistikerList.Add("iloxx");
            }
            if (cheFedEx.Checked)
            {
                selectedLogistikerList.Add("FedEx");
            }
            if (cheLiefery.Checked)
            {
                selectedLogistikerList.Add("Liefery");
            }
            if (cheDP.Checked)
            {
                selectedLogistikerList.Add("Dp");
            }
            if (cheParcelOne.Checked)
            {
                selectedLogistikerList.Add("ParcelOne");
            }
            if (cheDhlExpress.Checked)
            {
                selectedLogistikerList.Add("DHLExpress");
            }
            if (cheTnt.Checked)
            {
                selectedLogistikerList.Add("TNT");
            }
            if (chePacketa.Checked)
            {
                selectedLogistikerList.Add("Packeta");
            }
            if (cheCargoInternational.Checked)
            {
                selectedLogistikerList.Add("CargoInternational");
            }

            // The selection replaces the stored list. The user-managed list is written back as the
            // handlers left it and is not compared against the selection.
            _settings.LogisticanAllowedLogistiker = selectedLogistikerList;
            _settings.LogistikerWithUserManagedAccounts = logistikerWithUserManagedAccountsList;

            // The bank fields are stored as typed, including an IBAN that failed the check,
            // because the Validating handler only warns.
            _settings.NnInhaber = txeInhaber.Text;
            _settings.NnBank = txeBank.Text;
            _settings.NnIban = txeIban.Text;
            _settings.NnBic = txeBic.Text;
        }

        /// <summary>
        /// Opens the parcel management dialog modally and passes it the settings object itself.
        /// Control changes not yet written by SaveSettings are not part of that object.
        /// </summary>
        private void btnPaketverwaltung_Click(object sender, EventArgs e)
        {
            FormParcel formParcel = new FormParcel(_settings);
            formParcel.ShowDialog();
        }

        /// <summary>
        /// Warns about an invalid IBAN without setting e.Cancel, so focus may leave the field and
        /// the text is kept. Text for which TextUtils.HasContent is false is not checked. The
        /// designer limits the field to 44 characters and the BIC field to 11.
        /// </summary>
        private void txeIban_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var iban = txeIban.Text;
            if (TextUtils.HasContent(iban))
            {
                if (!BankUtils.ValidateIban(iban))
                {
                    // The entered IBAN is passed to string.Format with the localized text
                    // txtIbanIsWrong, so a {0} placeholder in that text shows it to the user.
                    MessageBoxUnicorn.Show(true,
                        string.Format(LanguageModel.GetText("txtIbanIsWrong"), iban));
                }
            }
        }

        /// <summary>
        /// Opens the shipping-method selection dialog for the shop given to the constructor. It is
        /// shown modally with this panel as owner.
        /// </summary>
        private void btnTriggerVersandarten_Click(object sender, EventArgs e)
        {
            var form = new FormShipcloudVersandart(_shop);
            form.ShowDialog(this);
        }
    }
}
