/*
 * Runs the start-up checks that follow the first display of the main form. FormMain_Shown goes
 * through them in a fixed order: licence notices, shop licence prompts, application settings
 * flags, Wawi data checks, service, clock and scheduled-task checks, and finally registry values
 * for browser emulation. Shops with wrong Wawi data are passed as the argument of a
 * BackgroundWorker whose DoWork is CheckShopCredentials. That method validates marketplace
 * credentials and repairs or creates the linked Wawi shop, and returns the shops with problems as
 * e.Result. ProcessShopCredentialsResult receives that list when the worker completes and reports
 * it to the user.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel {
    public partial class FormMain : DevExpress.XtraBars.Ribbon.RibbonForm {
        /// <summary>
        /// Reads the licence fields and the two missing-licence shop lists of the form. It returns
        /// early only when no browser emulation value can be chosen, and it exits the process in
        /// the duplicate-account case or when the user starts the updater.
        /// </summary>
        private void FormMain_Shown(
            object sender,
            EventArgs e )
        {
            //nags
            //License info
            if ( !this.licenceActive ) {
                // A null or empty reason gets the generic expiry text. Otherwise the reason is
                // matched by substring in the order below and the first match wins, so a reason
                // containing both "Test" and "Offen" gets the trial text.
                if ( string.IsNullOrEmpty( this.licenceInactiveReason ) ) {
                    MessageBoxUnicornWithAlert.Show( true,
                        $"Ihre unicorn 2 Lizenz ist abgelaufen.\r\n\r\nBitte erneuern / verlängern Sie Ihre Lizenz,\r\nwenn Sie unicorn 2 weiter nutzen möchten." );
                }
                else if ( this.licenceInactiveReason.Contains( "Haendler" ) ) {
                    MessageBoxUnicornWithAlert.Show( true,
                        $"Sie haben diese unicorn 2 Lizenz gekündigt.\r\n\r\nBitte erneuern Sie Ihre Lizenz,\r\nwenn Sie unicorn 2 weiter nutzen möchten.\r\nDazu wenden Sie sich per E-Mail an: info@vendor.example" );
                }
                else if ( this.licenceInactiveReason.Contains( "Test" ) ) {
                    MessageBoxUnicornWithAlert.Show( true,
                        $"Ihre unicorn 2 Testversion ist abgelaufen.\r\n\r\nBitte migrieren Sie Ihre Lizenz in eine Vollversion,\r\nwenn Sie unicorn 2 weiter nutzen möchten.\r\nDies können Sie unter folgendem Link tun: http://shortlink.example/migratetrial" );
                }
                else if ( this.licenceInactiveReason.Contains( "Doppelt" ) ) {
                    MessageBoxUnicornWithAlert.Show( true,
                        $"Wir haben diese unicorn 2 Lizenz deaktiviert, da Sie einen doppelten Account haben.\r\n\r\nBitte öffnen Sie das unicorn 2 Programmverzeichnis und starten Sie die Datei\r\nLicenceChanger.exe und geben dort den Lizenzkey Ihres anderen\r\nunicorn 2 Accounts ein." );
                    // If starting the helper executable fails, the failure is only logged. With
                    // the "runas" verb, Windows asks to start it elevated.
                    try {
                        var process = new Process {
                            StartInfo = {
                                FileName = Path.Combine(
                                    UnicornEnvironment.EnvironmentPath,
                                    "LicenceChanger.exe"
                                ),
                                Verb = "runas"
                            }
                        };
                        process.Start();
                    } catch ( Exception exd ) {
                        Log.Warning( exd );
                    }
                    // Kills the other processes first and then stops each service proxy. Each stop
                    // is wrapped separately, so one failing stop does not skip the rest.
                    // Environment.Exit then ends the application, and the form never continues
                    // past this branch.
                    ProcessUtils.KillAllUnicornProcesses( true );
                    ExceptionUtils.DoCatched( () => CoreServiceProxy.Stop(), false );
                    ExceptionUtils.DoCatched( () => DeletionServiceProxy.Stop(), false );
                    ExceptionUtils.DoCatched( () => OrderServiceProxy.Stop(), false );
                    ExceptionUtils.DoCatched( () => RessourcesServiceProxy.Stop(), false );
                    ExceptionUtils.DoCatched( () => StockServiceProxy.Stop(), false );
                    ExceptionUtils.DoCatched( () => UpdateServiceProxy.Stop(), false );
                    ExceptionUtils.DoCatched( () => WawiServiceProxy.Stop(), false );
                    Environment.Exit( 0 );
                }
                else if ( this.licenceInactiveReason.Contains( "Offen" ) ) {
                    MessageBoxUnicornWithAlert.Show( true,
                        $"Ihre unicorn 2 Lizenz ist deaktiviert.\r\n\r\nGrund:\r\n{this.licenceInactiveReason}\r\nBitte begleichen Sie umgehend die offenen Posten per Banküberweisung\r\num die Lizenz wieder zu aktivieren." );
                }
                else {
                    MessageBoxUnicornWithAlert.Show( true,
                        $"Ihre unicorn 2 Lizenz ist deaktiviert.\r\n\r\nGrund:\r\n{this.licenceInactiveReason}" );
                }
            }

            // Asks about each unlicensed shop in turn. OK opens the customer centre site and ends
            // the loop, so the remaining shops are not asked. Cancel offers to delete this shop.
            // Any other result moves on to the next shop.
            foreach ( Shop shop in this.missingMarketplaceLicenceShops ) {
                var dr = MessageBoxUnicornWithButtons.Show( true, "Lizenz erweitern", "Shop löschen",
                    $"Lizenz für Marktplatz {shop.Market.Name} fehlt",
                    $"Der {shop.Market.Name} - Shop\r\n{shop.Name}\r\nist für Ihre Lizenz nicht freigegeben.\r\nWenn Sie diesen Shop weiterhin von unicorn 2\r\nabgleichen lassen möchten, müssen Sie Ihre\r\nunicorn 2 Lizenz im Kundencenter erweitern.\r\n\r\nWenn Sie diesen Shop nicht mehr mit unicorn 2\r\nabgleichen lassen möchten, empfehlen wir den Shop\r\naus unicorn 2 zu löschen." );
                if ( dr == DialogResult.OK ) {
                    ShowKundencenterWebSite();
                    break;
                }

                if ( dr == DialogResult.Cancel ) {
                    this.AskAndDeleteShop( shop );
                }
            }

            // Uses the same button handling as the marketplace loop above, here for shops that
            // would need the multishop option.
            foreach ( Shop shop in this.missingMultishopLicenceShops ) {
                var dr = MessageBoxUnicornWithButtons.Show( true, "Lizenz erweitern", "Shop löschen",
                    "Fehlende Multishop Lizenz",
                    $"Für den Marktplatz {shop.Market.Name} haben Sie\r\nmehr als einen Shop in unicorn 2 hinterlegt.\r\nUm mehrere Shops je Marktplatz mit unicorn 2\r\nabgleichen zu können, benötigen Sie jedoch die\r\nunicorn 2 Zusatzoption \"Multishop\",\r\nwelche derzeit in Ihrer Lizenz nicht gebucht ist.\r\n\r\nMöchten Sie die Zusatzoption \"Multishop\" jetzt in\r\nunserem Kundencenter buchen, oder sollen wir\r\nden Shop {shop.Name} aus unicorn 2 löschen ?" );
                if ( dr == DialogResult.OK ) {
                    ShowKundencenterWebSite();
                    break;
                }

                if ( dr == DialogResult.Cancel ) {
                    this.AskAndDeleteShop( shop );
                }
            }

            //Config update
            ApplicationSettings appSettings = null;
            // appSettings is captured outside the lambda so that the scheduled-task check further
            // down can use it. It stays null if reading the settings throws or returns null, and
            // DoCatched keeps such an exception from aborting the rest of Shown.
            ExceptionUtils.DoCatched( () => {
                   appSettings = DataModel.UnicornModel.ApplicationSettings;
                   if ( appSettings == null ) {
                       return;
                   }

                   var saveAppSettings = false;

                   // The pending notification is shown once, then cleared, and the settings are
                   // marked for saving.
                   if ( appSettings.ShowGuiNotification ) {
                       MessageBoxUnicornScrollable.Show( true, true, 400, 600, true, appSettings.GuiNotification );
                       ApplicationSettings.ClearGuiNotification();
                       saveAppSettings = true;
                   }

                   // The two first-run flags are set to true here. Together with a cleared
                   // notification they lead to at most one save.
                   if ( !appSettings.InitialConfigDone ) {
                       appSettings.InitialConfigDone = true;
                       saveAppSettings = true;
                   }

                   if ( !appSettings.InitialUpdateDone ) {
                       appSettings.InitialUpdateDone = true;
                       saveAppSettings = true;
                   }

                   if ( saveAppSettings ) {
                       ApplicationSettings.Save( appSettings, "GUI", true );
                   }
               }
            );

            var shopsWithWrongData = new List<Shop>();
            try {
                // Collects the shops of every market that have either the DB flag or the version
                // flag set. If this throws, the list stays empty and every following data check is
                // skipped.
                shopsWithWrongData = DataModel.Markets
                                         .SelectMany( m => m.Shops.Where( s => s.WawiDbWrong || s.WawiVersionWrong ) )
                                         .ToList();
            } catch ( Exception ex ) {
                Log.Warning( ex );
            }

            // These two messages are suppressed while a debugger is attached. The background
            // credential check further down is not suppressed.
            if ( shopsWithWrongData.Any( s => s.WawiDbWrong ) && !Debugger.IsAttached ) {
                MessageBoxUnicorn.Show( true,
                    "Mindestens ein Shop hat falsche Datenbankzugänge zur Wawi eingetragen.\r\nBitte öffnen Sie den / die rot markierten Shops in der linken Übersicht\r\nund korrigieren Sie die Wawi Datenbank Zugangsdaten." );
            }

            if ( shopsWithWrongData.Any( s => s.WawiVersionWrong ) && !Debugger.IsAttached ) {
                MessageBoxUnicorn.Show( true,
                    "Mindestens ein Shop hat eine zu alte oder zu neue Wawi Version für unicorn 2.\r\nBitte updaten Sie unicorn 2, bzw. fordern Sie ein Update für unicorn 2 von Ihrem ServicePartner für die betroffenen Wawis an." );
                // If the updater executable exists, the user is offered an immediate update. On OK
                // the updater is started and this process kills itself, falling back to
                // Environment.Exit if Kill throws. Otherwise a support web page is opened through
                // the default handler.
                var draderelUpdaterPath = Path.Combine( UnicornEnvironment.EnvironmentPath, "Updaten.exe" );
                if ( File.Exists( draderelUpdaterPath ) ) {
                    var dr = MessageBoxUnicornWithButtons.Show( true, "Update starten", "Später updaten",
                        "Updaten ?",
                        "Soll unicorn 2 jetzt den Updater starten\r\noder möchten Sie später updaten?\r\n\r\nWir empfehlen direkt zu updaten,\r\nda nur so ein reibungsloser Abgleich\r\ngewährleistet werden kann." );
                    if ( dr == DialogResult.OK ) {
                        Process.Start( draderelUpdaterPath );
                        try {
                            Process.GetCurrentProcess().Kill();
                        } catch {
                            Environment.Exit( 0 );
                        }
                    }

                    if ( dr == DialogResult.Cancel ) {
                        MessageBoxUnicorn.Show( true,
                            "Bitte denken Sie daran,\r\nunicorn 2 schnellstmöglich zu updaten.\r\n\r\nDies ist SEHR wichtig!\r\n\r\nAndernfalls kann ein reibungsloser Abgleich\r\nnicht mehr erfolgen!" );
                    }
                }
                else {
                    Process.Start(
                        "https://portal.vendor.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-#manuell"
                    );
                }
            }

            // The worker is started only when at least one shop has wrong data. RunWorkerCompleted
            // is raised back on the UI thread, so ProcessShopCredentialsResult can show message
            // boxes there.
            if ( shopsWithWrongData.Count > 0 ) {
                try {
                    var worker = new BackgroundWorker {
                        WorkerSupportsCancellation = true
                    };
                    worker.DoWork += this.CheckShopCredentials;
                    worker.RunWorkerCompleted += this.ProcessShopCredentialsResult;
                    worker.RunWorkerAsync( shopsWithWrongData );
                } catch ( Exception ex ) {
                    Log.Warning( ex );
                }
            }

            //check if unicorn services are still running, inform user
            try {
                // This only informs the user. An error while querying the service is logged and
                // does not stop the remaining checks.
                if ( CoreServiceProxy.IsRunning() && !Debugger.IsAttached ) {
                    MessageBoxUnicornWithAlert.Show( true,
                        "Wenn Sie eine Einstellung in unicorn ändern möchten,\r\nist es notwendig, dass alle unicorn Dienste\r\nwährenddessen ausgeschaltet sind.\r\n\r\nDerzeit laufen die Dienste noch!" );
                }
            } catch ( Exception ex ) {
                Log.Warning( ex );
            }


            //check for uptodate system time
            var timeCheckWorker = new BackgroundWorker {
                WorkerSupportsCancellation = true
            };

            // The network time for a fixed zone is fetched off the UI thread. On completion it is
            // compared with local time.
            timeCheckWorker.DoWork += ( o, args ) => { args.Result = TimeUtils.GetNetTimeForZone( "Europe/Berlin" ); };
            timeCheckWorker.RunWorkerCompleted += ( o,
                args ) =>
            {
                var result = (DateTime)args.Result;

                // Duration makes the direction of the drift irrelevant. Example: network 12:10:30
                // and local 12:05:00 give 5:30, which is above 4 minutes, so the warning shows 05
                // minutes and 30 seconds.
                var timeDiff = result.Subtract( DateTime.Now ).Duration();
                if ( timeDiff > TimeSpan.FromMinutes( 4 ) ) {
                    MessageBoxUnicornWithAlert.Show( true,
                        $"Dieser PC / Server weicht ca. {timeDiff.Minutes:00} Minuten und {timeDiff.Seconds:00} Sekunden von der korrekten Zeit ab.\r\n\r\nEinige Marktplätze könnten daher Probleme bei der Synchronisation bekommen.\r\nBitte aktualisieren Sie Ihre Uhrzeit in Windows auf die richtige Zeit!" );
                }
            };

            timeCheckWorker.RunWorkerAsync();

            if ( appSettings != null ) {
                if ( appSettings.CheckTaskScheduler ) {
                    if ( !Debugger.IsAttached ) {
                        // taskExists starts out true here because CheckTaskScheduler was already
                        // tested. It stays true only if both the default task and the updater task
                        // exist. If either is missing, the user is alerted and FormTaskScheduler
                        // is shown modally, and any error from that form is logged as verbose.
                        var taskExists = appSettings.CheckTaskScheduler;

                        if ( taskExists ) {
                            taskExists = TaskSchedulerUtils.TaskExists();
                            if ( taskExists ) {
                                taskExists = TaskSchedulerUtils.TaskExists( "unicorn 2 updater" );
                            }
                        }

                        if ( !taskExists ) {
                            MessageBoxUnicornWithAlert.Show(
                                "Es wurde entdeckt, dass die geplanten Aufgaben für unicorn fehlen!\r\n\r\nDiese sind unabdingbar, da diese die unicorn 2 Dienste überwachen,\r\nbei Ausfall wieder starten sowie die Dienste geplant neustarten.\r\n\r\nDie fehlenden Aufgaben werden nun nachinstalliert."
                            );
                            try {
                                var tasksAndTriggers = new FormTaskScheduler( appSettings );
                                tasksAndTriggers.ShowDialog();
                            } catch ( Exception ex ) {
                                Log.Verbose( ex );
                            }
                        }
                    }
                }
            }

            //permanent IE 8+ rendering

            uint? emulationCode = null;
            // The emulation value comes from the OS "major.minor" string: "6.2" gives 10000 and
            // every other version gives 9000. If reading the version throws, the value stays null
            // and the method returns before any registry access.
            try {
                var helper = Environment.OSVersion;
                var sver = $"{helper.Version.Major}.{helper.Version.Minor}";
                emulationCode = ( sver == "6.2" ) ? 10000U : 9000U;
            } catch {
                // ignored
            }

            if ( !emulationCode.HasValue ) {
                return;
            }

            try {
                // The value for Draderel.exe is written only when it is absent, so an existing
                // value is never overwritten. If the key is missing, the null-conditional skips
                // the write. If opening for write fails, for example without rights under
                // LocalMachine, the failure is ignored.
                var isValueSet = Registry.LocalMachine
                                         .OpenSubKey(
                                             "SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION"
                                         )?.GetValue( "Draderel.exe" );
                if ( isValueSet == null ) {
                    Registry.LocalMachine
                            .OpenSubKey(
                                 "SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION",
                                 true
                             )?.SetValue(
                                  "Draderel.exe",
                                  emulationCode.Value,
                                  RegistryValueKind.DWord
                              );
                }
            } catch {
                // ignored
            }

            // Does the same check and write under CurrentUser. This runs whether or not the
            // LocalMachine step succeeded.
            try {
                var isValueSet = Registry.CurrentUser
                                         .OpenSubKey(
                                             "SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION"
                                         )?.GetValue( "Draderel.exe" );

                if ( isValueSet == null ) {
                    Registry.CurrentUser
                            .OpenSubKey(
                                 "SOFTWARE\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION",
                                 true
                             )?.SetValue(
                                  "Draderel.exe",
                                  emulationCode.Value,
                                  RegistryValueKind.DWord
                              );
                }
            } catch {
                // ignored
            }
        }

        /// <summary>
        /// Shows nothing if the worker threw. An unexpected result type is caught and treated like
        /// an empty list.
        /// </summary>
        private void ProcessShopCredentialsResult(
            object sender,
            RunWorkerCompletedEventArgs e )
        {
            if ( e.Error != null ) {
                return;
            }

            List<Shop> shopsWithProblems = null;
            ExceptionUtils.DoCatched( () => { shopsWithProblems = (List<Shop>)e.Result; } );

            if ( shopsWithProblems == null || shopsWithProblems.Count == 0 ) {
                return;
            }

            // Called only when at least one shop came back with a problem, before any of the
            // messages are shown.
            this.ShowMarketHierarchy( null, false );

            // Each problem shop adds a newline-prefixed "Market: Shop" entry. Example: two shops
            // give "\nM1: A\nM2: B". A shop with both flags appears in both lists.
            var shopsWithCredProblems = string.Empty;
            var shopsWithTriggerProblems = string.Empty;
            foreach ( Shop shop in shopsWithProblems ) {
                if ( shop.ShopCredentialsWrong ) {
                    shopsWithCredProblems += $"{Environment.NewLine}{shop.Market.Name}: {shop.Name}";
                }

                if ( shop.ShopInsteadOfTriggerMissing ) {
                    shopsWithTriggerProblems += $"{Environment.NewLine}{shop.Market.Name}: {shop.Name}";
                }
            }

            if ( shopsWithCredProblems.Length > 0 ) {
                MessageBoxUnicorn.Show( true,
                    $"Folgende Shops haben falsche Zugangsdaten zum Marktplatz eingetragen:{shopsWithCredProblems}.\r\nBitte öffnen Sie den / die Shops in der linken Übersicht\r\nund korrigieren Sie die Marktplatz Zugangsdaten." );
            }

            if ( shopsWithTriggerProblems.Length > 0 ) {
                MessageBoxUnicorn.Show( true,
                    $"Folgenden Shops haben fehlt der unicorn 2 Marktplatz-Shop in der JTL-Wawi:{shopsWithTriggerProblems}.\r\nBitte erstellen Sie hierzu ein Ticket bei Ihrem Servicepartner, bzw. an support@vendor.example" );
            }
        }

        /// <summary>
        /// Runs on the worker thread. A null or empty argument yields an empty result list. The
        /// result holds the shops whose credentials are invalid and the shops for which no linked
        /// Wawi shop could be found or created.
        /// </summary>
        private void CheckShopCredentials(
            object sender,
            DoWorkEventArgs e )
        {
            List<Shop> shopsToCheck = null;

            ExceptionUtils.DoCatched( () => { shopsToCheck = (List<Shop>)e.Argument; } );

            if ( shopsToCheck == null || shopsToCheck.Count == 0 ) {
                e.Result = new List<Shop>();
                return;
            }

            var shopsInsteadOfTriggers = new List<Shop>();
            // These three settings switches are read once and apply to every shop in the loop.
            var appSettings = DataModel.UnicornModel.ApplicationSettings;
            var isInactivateOnWrongCredentials = appSettings.AllowShopInactiveOnWrongCredentials;
            var shopInsteadOfTriggerEnabled = appSettings.UseShopInsteadOfTrigger;
            var shopAutorepairEnabled = appSettings.AllowShopRepair;

            foreach ( Shop shop1 in shopsToCheck ) {
                var settings = shop1.Settings;
                // Inactive shops are neither checked nor reported.
                if ( !settings.ShopAktiv ) {
                    continue;
                }

                var unicornShop = shop1.UnicornShop;
                // A new connector is created for each shop, and OnCreate runs before
                // ValidateCredentials. If either throws, isCredsValid keeps its initial true and
                // the shop continues down the valid path.
                var marketplace = MarketplaceConnectors.Create( unicornShop );
                var isCredsValid = true;

                ExceptionUtils.DoCatched(
                    () =>
                    {
                        marketplace.OnCreate();
                        isCredsValid = marketplace.ValidateCredentials( settings );
                        if ( !isCredsValid ) {
                            // An invalid result marks the shop and optionally deactivates it. The
                            // settings are saved in both cases.
                            shop1.ShopCredentialsWrong = true;
                            if ( isInactivateOnWrongCredentials ) {
                                settings.ShopAktiv = false;
                            }

                            ShopSettings.Save( unicornShop, settings, "GUI", true );
                        }
                    }
                );

                // Shops with invalid credentials are reported and get no repair steps.
                if ( !isCredsValid ) {
                    //credentials wrong - invalid
                    shopsInsteadOfTriggers.Add( shop1 );
                    continue;
                }

                if ( unicornShop.IsLogistican ) {
                    //credentials valid
                    //no tshop needed for logistican
                    continue;
                }

                if ( !shopInsteadOfTriggerEnabled ) {
                    //credentials valid
                    //no IOT mode
                    continue;
                }

                // When a linked shop id is set, the languages allowed by the marketplace are
                // assigned to that Wawi shop. Errors are swallowed, and the repair steps still
                // follow.
                if ( settings.ShopInsteadOfTrigger > 0 ) {
                    //a IOT shop already linked: add all marketplace languages to the shop
                    ExceptionUtils.DoCatched(
                        () => DatabaseConnector.DoWith(
                            wawi =>
                            {
                                var tShopIOT = new TShop {
                                    Id = settings.ShopInsteadOfTrigger
                                };
                                TShopSprache.SetSprachenToShop( wawi, tShopIOT, marketplace.AllowedLanguages );
                            },
                            settings.JtlAccess
                        )
                    );
                }

                // Without autorepair, nothing below runs for this shop.
                if ( !shopAutorepairEnabled )
                {
                    //no autorepair
                    continue;
                }

                // Missing or non-positive ids are filled from the linked id, and the settings are
                // saved only on a change. Example: linked 12, OrderAsShop 0,
                // ArticleDetailsFromShop 12 gives OrderAsShop 12 and one save.
                if ( settings.ShopInsteadOfTrigger > 0 ) {
                    //try to repair orderings
                    var iotChanged = false;
                    if ( settings.ArticleDetailsFromShop <= 0 ) {
                        settings.ArticleDetailsFromShop = settings.ShopInsteadOfTrigger;
                        iotChanged = true;
                    }

                    if ( settings.OrderAsShop <= 0 ) {
                        settings.OrderAsShop = settings.ShopInsteadOfTrigger;
                        iotChanged = true;
                    }

                    if ( iotChanged ) {
                        ShopSettings.Save( unicornShop, settings, "GUI", true );
                    }

                    continue;
                }

                // With no link but both ids positive and equal, that id is adopted as the link.
                // Example: 7 and 7 give a link of 7.
                if ( settings.OrderAsShop > 0 && settings.ArticleDetailsFromShop > 0
                                              && settings.OrderAsShop == settings.ArticleDetailsFromShop )
                {
                    settings.ShopInsteadOfTrigger = settings.OrderAsShop;
                    ShopSettings.Save( unicornShop, settings, "GUI", true );

                    continue;
                }

                // The connection is disposed at the end of the block. The search goes in three
                // steps: first by the marker in the API key field, then a scan of all matching
                // Wawi shops, then creation of a new one.
                using ( var wawiItoTListing = new DatabaseConnector( settings.JtlAccess ) ) {
                    //search in wawi for matching invalid shops
                    var newTriggerShop = TShop.GetByApiKeyBenutzerWeb(
                        wawiItoTListing, "draderel",
                        $"DO_NOT_CHANGE_{shop1.UnicornShop.Id}"
                    );

                    if ( newTriggerShop != null ) {
                        //set as shop instead of trigger
                        settings.ShopInsteadOfTrigger = newTriggerShop.Id;
                        ShopSettings.Save( unicornShop, settings, "GUI", true );

                        continue;
                    }

                    // Shops with a non-positive id, or an id other than shop1.Id, are skipped. The
                    // first match sets all three ids, saves, and ends the scan.
                    var unicornTriggerShops = TShop.FindAllUnicornShops( wawiItoTListing );
                    foreach ( TShop unicornTriggerShop in unicornTriggerShops ) {
                        var shopId = TShop.GetUnicornShopId( unicornTriggerShop );

                        //unicorn id found, use it
                        if ( shopId <= 0
                             || shopId != shop1.Id )
                        {
                            continue;
                        }

                        long triggerShopId = unicornTriggerShop.Id;
                        Log.ReleaseVerbose( $"Successfully restored tShop {triggerShopId}" );
                        settings.ShopInsteadOfTrigger = triggerShopId;
                        settings.ArticleDetailsFromShop = triggerShopId;
                        settings.OrderAsShop = triggerShopId;
                        ShopSettings.Save( unicornShop, settings, "GUI", true );

                        newTriggerShop = unicornTriggerShop;

                        break;
                    }

                    if ( newTriggerShop != null ) {
                        continue;
                    }

                    // The suffix is the shop name minus the market name, trimmed. Example: market
                    // "M" and shop "M Two" give " (Two)" after the market name. A shop named
                    // exactly like its market gets no suffix.
                    var add = shop1.Name.Replace( shop1.Market.Name, string.Empty ).Trim();
                    var shopName = $"unicorn 2: {shop1.Market.Name}";
                    if ( add.HasContent() ) {
                        shopName += $" ({add})";
                    }

                    // A null result or a missing WawiId becomes -1, which leads to the failure
                    // path below.
                    var orderShopId = TShop.CreateShop(
                            wawiItoTListing, shopName, settings, shop1.UnicornShop, true,
                            marketplace.SupportedLanguages, marketplace.SupportedWaehrungen
                        )
                        ?.WawiId ?? -1;

                    //new order shop created
                    if ( orderShopId > 0 ) {
                        settings.ShopInsteadOfTrigger = orderShopId;
                        settings.ArticleDetailsFromShop = orderShopId;
                        settings.OrderAsShop = orderShopId;
                        ShopSettings.Save( unicornShop, settings, "GUI", true );

                        continue;
                    }

                    //new order shop could not be created: mark broken
                    shop1.ShopInsteadOfTriggerMissing = true;
                    // The failure is reported. The shop is optionally deactivated, and the
                    // settings are saved either way so the missing-link flag path is persisted.
                    shopsInsteadOfTriggers.Add( shop1 );

                    //inactivate shop if tShop missing
                    if ( isInactivateOnWrongCredentials ) {
                        settings.ShopAktiv = false;
                    }

                    ShopSettings.Save( unicornShop, settings, "GUI", true );
                }
            }

            // The list is empty when every shop passed or was repaired, and
            // ProcessShopCredentialsResult then returns without any message.
            e.Result = shopsInsteadOfTriggers;
        }
    }
}
