/*
 * Runs one article synchronisation job for one marketplace shop and one sync type, optionally
 * limited to one split of the articles. OnCreate builds its collaborators in a fixed order: the
 * base task, the jtl connector with a check of the wawi version, the licence database, the
 * marketplace connector and the addons. It also raises a shared counter in the application
 * settings. DoWork turns the sync type into one or more Check actions, then runs HandleRest and
 * Marketplace.Finish. OnDestroy tears everything down and lowers the counter again. Status and job
 * text are stored per shop, task type, sync type and split id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web.Configuration;
using System.Xml.Serialization;
using Draderel.Addon;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Kategorie = Draderel.Common.Interface.Kategorie;
using Sprache = Draderel.Common.Interface.Sprache;
using Draderel.Common.Database.Licence;
using Draderel.Common.Exceptions;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskSyncArtikel : TaskArtikel
    {
        readonly SyncType syncType;

        /// <summary>
        /// Set in OnCreate and used by the CheckScheduled methods to fetch items. It stays null if
        /// creation fails, in which case later fetches throw and end up in the callers' catch
        /// blocks.
        /// </summary>
        JtlConnector jtl = null;
        /// <summary>
        /// Created and initialised in OnCreate, destroyed in OnDestroy. Its Supports checks decide
        /// the Check flags, whether items are flushed and whether emulated articles are sent.
        /// </summary>
        MarketplaceConnector marketplace = null;
        List<AddonConnector> addons = null;
        Draderel.Common.Exchange.Template template = null;
        static Dictionary<UShop, MarketplaceConnector> batchMarketplaceConnectors;

        private const string MailPlainTemplate =
@"Sehr geehrter Anwender, sehr geehrte Anwenderin,

wir möchten Sie hiermit informieren, dass unicorn 2 den nachfolgenden Shop deaktiviert hat,
da die Wawi Version zu alt, bzw. zu neu für unicorn 2 ist:

Marktplatz: {0}, Shop: {1}

Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können,
öffnen Sie die unicorn 2 Konfigurationsoberfläche und wählen den betroffenen Marktplatzshop links
im Menü aus, um nähere Informationen zum updaten, bzw. downgraden der Wawi zu erhalten.

Hinweis: Wenn die Wawi Datenbank gehostet sein sollte, prüfen Sie bitte auch Ihre Internetverbindung,
bzw. fragen Sie bei Ihrem Hoster nach ob es innerhalb der letzten 6 Stunden bekannte Probleme
gegeben hat und leiten Sie ihm ggf. diese E-Mail weiter.

Mit freundlichen Grüßen
und den besten Wünschen,

telmevik software";
        private const string MailHtmlTemplate =
@"wir möchten Sie hiermit informieren, dass unicorn 2 den nachfolgenden Shop deaktiviert hat, da die Wawi Version zu alt, bzw. zu neu für unicorn 2 ist:<br><br>
Marktplatz: {0}, Shop: {1}<br><br>
Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können, öffnen Sie die unicorn 2 Konfigurationsoberfläche und wählen den betroffenen Marktplatzshop links im Menü aus, um nähere Informationen zum updaten, bzw. downgraden der Wawi zu erhalten.<br><br>
Hinweis: Wenn die Wawi Datenbank gehostet sein sollte, prüfen Sie bitte auch Ihre Internetverbindung, bzw. fragen Sie bei Ihrem Hoster nach ob es innerhalb der letzten 6 Stunden bekannte Probleme gegeben hat und leiten Sie ihm ggf. diese E-Mail weiter.";

        /// <summary>
        /// Delegates with a split whose modulo is 1 and id is 0, so the log line and identifier
        /// show "mod: 1 / id: 0".
        /// </summary>
        public TaskSyncArtikel(SyncType syncType, UShop shop, ShopSettings shopSettings, ApplicationSettings appSettings)
            : this(syncType, shop, shopSettings, appSettings, new ModuloSplit(1, 0))
        {
            this.Group = shop;
        }

		public TaskSyncArtikel(SyncType syncType, UShop shop, ShopSettings shopSettings, ApplicationSettings appSettings, ModuloSplit split)
            : base(shop, shopSettings, appSettings, split)
		{
			this.syncType = syncType;
			this.Group = shop;

            // Logging is wrapped so that a logging failure cannot stop construction.
            ExceptionUtils.DoCatched(() =>
            {
            Log.Verbose($"Created new instance of TaskSyncArtikel with syncType = {syncType}, moduloSplit = (mod: {split.Modulo} / id: {split.Id}) for shop {shop}");
            }, false, Log.LogLevel.CORE);

            // For shop id 5 and sync type Update the identifier reads
            // "TaskSyncArtikel.shop=5.split=" plus the split's text plus ".syncType=Update", so
            // tasks for the same shop differ by split and sync type.
            ExceptionUtils.DoCatched(() =>
            {
                // do this BEFORE generating the template 
                // else there will be problems on combining the template to one file
                this.TaskIdentifierName = $"TaskSyncArtikel.shop={shop.Id}.split={split}.syncType={syncType}";
            }, false, Log.LogLevel.CORE);
        }

        /// <summary>
        /// A long-lived connection to the licence database. OnCreate opens it and OnDestroy
        /// disposes it; it is separate from the short-lived connection used when looking up the
        /// mail address.
        /// </summary>
        private readonly DatabaseConnector licence = new DatabaseConnector();

        /// <summary>
        /// Stores the executor so that later SetJob calls, which have no executor parameter, write
        /// under the same one. Failures are only logged as warnings, so a status write never ends
        /// the task.
        /// </summary>
        public override void Save(DatabaseConnector uni, string executor, string status)
        {
            try
            {
                this.lastExecutor = executor;

                UTask.Save(uni, this.shop, this.GetType(), this.syncType.ToString(), this.split.Id, executor, status);
            }
            catch (Exception e)
            {
                Log.Warning("Could not save task status {0} to database", status);
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Keyed like Save, but uses the task's own unicorn connection instead of a passed one.
        /// Called before and after each item so the stored job text shows current progress.
        /// </summary>
        public void SetJob(string job)
        {
            try
            {
                UTask.SetJob(this.unicorn, this.shop, this.GetType(), this.syncType.ToString(), this.split.Id, this.lastExecutor, job);
            }
            catch (Exception e)
            {
                Log.Warning("Could not save task job {0} to database", job);
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Same key as Delete(DatabaseConnector), but runs on the task's own connection.
        /// </summary>
        public override void DeleteJob()
        {
            try
            {
                UTask.Delete(this.unicorn, this.shop, this.GetType(), this.syncType.ToString(), this.split.Id);
            }
            catch (Exception e)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(e);
            }
        }

        public override void Delete(DatabaseConnector uni)
        {
            try
            {
                UTask.Delete(uni, this.shop, this.GetType(), this.syncType.ToString(), this.split.Id);
            }
            catch (Exception e)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(e);
            }
        }

        public SyncType SyncType
        {
            get { return this.syncType; }
        }

        public UShop Shop
        {
            get { return this.shop; }
        }

        /// <summary>
        /// When set, it is passed on to every fetch. It also stops HandleRest from checking for
        /// deleted categories.
        /// </summary>
        public Artikel CustomArtikel { get;set; } = null;

        #region worker

        /// <summary>
        /// Each step runs in its own try block, so a failure is logged and the following steps
        /// still run. Steps that depend on an earlier one then fail with their own logged error.
        /// </summary>
        public override void OnCreate()
        {
            string logMessage = $"Started OnCreate() of  TaskSyncArtikel with syncType = {syncType},\r\nmoduloSplit = (mod: {split.Modulo} / id: {split.Id}) for shop {shop}";
            ExceptionUtils.DoCatched(() => 
            {
            Log.Verbose(logMessage);
            }, false, Log.LogLevel.CORE);

            try
            {
                base.OnCreate();
            }
            catch (Exception e)
            {
                Log.Error("Error on creating base (TaskArtikel)");
                Log.Error(e);
            }

            // If the connector cannot be created, or the Wawi's version is not one the installation
            // accepts, the Wawi version is checked to tell an unsuitable version apart from other
            // errors. Only a version mismatch disables the shop and sends the warning; any other
            // cause is just logged.
            try
            {
                this.jtl = JtlConnector.Create(this.wawi, this.shop);
                if (!TVersion.CheckWawiVersion(this.unicorn, this.wawi))
                    throw new InvalidOperationException("Wawi version not accepted");
            }
            catch (Exception ex)
            {
                try
                {
                    // The version is checked again here because the exception may also come from
                    // JtlConnector.Create. Only a false result leads to deactivation; any other
                    // cause is logged as a creation error.
                    if (TVersion.CheckWawiVersion(this.unicorn, this.wawi) == false)
                    {
                        Log.Warning("Wawi Version is wrong!");

                        // The saved settings disable the shop, so it stays off until the user
                        // turns it back on.
                        this.shopSettings.ShopAktiv = false;
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(this.unicorn, "TaskSyncArtikel", this.shop, this.shopSettings, true); }, false, Log.LogLevel.CORE);

                        // prepare gui warning
                        string guiWarning = $"Shop {shop.Name}(Marktplatz: {shop.Marketplace}) wurde deaktivert,\r\n" +
                                           $"da die Wawi Version unpassend ist.";
                        ApplicationSettings.SetGuiNotification(guiWarning);

                        // Reloaded here because the appSettings field of the base may be stale or
                        // unset at this point; a null result makes the licence address the only
                        // recipient.
                        ApplicationSettings appSettings = SettingsConnector.LoadSettings(unicorn);
                        
                        string licenceMail = string.Empty;

                        // get mail to licence
                        try
                        {
                            // Opens a unicorn connection and, inside it, a licence connection. The
                            // stored address is decrypted; any failure leaves licenceMail empty
                            // instead of stopping the warning.
                            DatabaseConnector.DoWithUnicorn((uni) =>
                            {
                                DatabaseConnector.DoWith((lic) =>
                                {
                                    try
                                    {
                                        try
                                        {
                                            var ulicence = lic.Select<ULicence>().ExecuteFirst();
                                            if(ulicence != null)
                                                licenceMail = Draderel.Common.Crypter.Decrypt(ulicence.EMail);
                                        }
                                        catch (Exception)
                                        {
                                            licenceMail = string.Empty;
                                        }
                                    }
                                    catch (DatabaseException)
                                    {
                                        licenceMail = string.Empty;
                                    }
                                    catch (Exception)
                                    {
                                        licenceMail = string.Empty;
                                    }
                                }, new LicenceLogin());
                            });
                        }
                        catch (ThreadAbortException) { Thread.ResetAbort(); }
                        catch (DatabaseException) { licenceMail = string.Empty; }
                        catch (Exception) { licenceMail = string.Empty; }
                        // get mail to licence END

                        string mailText = string.Format(MailPlainTemplate, shop.Marketplace, shop.Name);
                        string mailHtml = string.Format(MailHtmlTemplate, shop.Marketplace, shop.Name);

                        // generate mail addresses
                        List<string> mailTo = new List<string>();

                        // Recipient choice: a value containing ';' is split, and every part that
                        // contains '@' is trimmed and kept, so "a@x; b ;c@y" gives "a@x" and
                        // "c@y". A single address containing '@' is used unchanged. Otherwise the
                        // licence address is used, even if it is empty.
                        if(appSettings != null)
                        {
                            if (appSettings.MailWarningMail.Contains(";"))
                            {
                                string[] mails = appSettings.MailWarningMail.Split(';');
                                foreach (var m in mails)
                                {
                                    if (m.Contains("@"))
                                    {
                                        mailTo.Add(m.Replace(";", string.Empty).Trim());
                                    }
                                }
                            }
                            else if (appSettings.MailWarningMail.Trim().HasContent() && appSettings.MailWarningMail.Contains("@"))
                            {
                                mailTo.Add(appSettings.MailWarningMail);
                            }
                            else
                            {
                                mailTo.Add(licenceMail);
                            }
                        }
                        else
                        {
                            mailTo.Add(licenceMail);
                        }

                        // generate mail addresses END
                        if (mailTo.Count > 0)
                        {   
                            Mailer mailer = new Mailer
                            {
                                from = "noreply@mailer.example",
                                to = mailTo,
                                subject = string.Format("unicorn 2 - Wawi Version unpassend (zu alt / zu neu): {0}, Shop: {1}", shop.Marketplace, shop.Name),
                                textPlain = mailText,
                                server = "smtp.mailer.example",
                                port = 587,
                                login = "<SMTP_LOGIN>",
                                pass = "<SMTP_PASSWORD>"
                            };
                            // The plain greeting becomes the HTML heading, and the HTML template
                            // already filled with marketplace and shop name becomes the body.
                            mailer.GenerateHtmlFromTemplate(
@"Sehr geehrter Anwender, sehr geehrte Anwenderin,", mailHtml);
                            mailer.Send();
                        }
                    }
                    else
                    {
                        Log.Error("Error on creating jtlConnector");
                        Log.Error(ex);
                    }
                }
                catch (Exception e2)
                {
                    Log.Warning(e2);
                }
            }

            // Connected whether or not the version check passed; DoWork checks the version again
            // before any work.
            try
            {
                this.licence.Connect(new LicenceLogin());
            }
            catch (Exception e)
            {
                Log.Error("Error on connection to licence-db");
                Log.Error(e);
            }

            try
            {
                this.marketplace = MarketplaceConnectors.Create(this.shop);
            }
            catch (Exception e)
            {
                Log.Error("Error on creating marketplace connector (step 1)");
                Log.Error(e);
            }

            try
            {
                this.marketplace.OnCreate();
            }
            catch (Exception e)
            {
                Log.Error("Error on creating marketplace connector (step 2)");
                Log.Error(e);
            }

            try
            {
                // Copies the connector's suppress window onto the shop object it holds, so code
                // that sees only the shop gets the same value.
                this.marketplace.Shop.SuppressMinutes = this.marketplace.SuppressMinutes;
            }
            catch (Exception e)
            {
                Log.Error("Error on creating suppressMinutes");
                Log.Error(e);
            }

            try
            {
                this.marketplace.CheckUploadedArticleCount();
            }
            catch (Exception e)
            {
                Log.Error("Error on checking marketplace uploaded article count");
                Log.Error(e);
            }

            // Each OnCreate raises the shared counter, restarting at 1 if it was negative, and
            // OnDestroy lowers it. For example, two tasks starting from 0 leave it at 2.
            try
            {
                ApplicationSettings appSettings = SettingsConnector.LoadSettings(this.unicorn);
                if (appSettings.ArticleSyncActive < 0)
                    appSettings.ArticleSyncActive = 1;
                else
                    appSettings.ArticleSyncActive += 1;

                // The application-wide transparency setting overrides the shop setting, and only
                // in memory; shopSettings is not saved here.
                if (this.shopSettings.RemoveTransparency != appSettings.RemoveTransparency)
                    this.shopSettings.RemoveTransparency = appSettings.RemoveTransparency;

                SettingsConnector.SaveSettings(this.unicorn, "Worker::TaskSyncArtikel", appSettings);
            }
            catch (Exception e)
            {
                Log.Error("Error on processing application settings");
                Log.Error(e);
            }

            try
            {
                // Addons are chosen from the marketplace's shop object, so this fails, and is
                // logged, if the marketplace connector was not created.
                this.addons = AddonConnector.GetAllAddons(this.marketplace.Shop, this.shopSettings);
            }
            catch (Exception e)
            {
                Log.Error("Error on getting marketplace addons");
                Log.Error(e);
            }

            try
            {
                foreach (AddonConnector addon in this.addons)
                {
                    try
                    {
                        addon.OnCreate(this.wawi, this.unicorn);
                    }
                    catch (Exception e)
                    {
                        // Reading Name may itself throw, so "unknown" is kept as the fallback
                        // label.
                        string addonName = "unknown";
                        try
                        {
                            if (addon.Name.HasContent())
                                addonName = addon.Name;
                        }
                        catch { }

                        Log.Error("Error on creating addonConnector: " + addonName);
                        Log.Error(e);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Error on looping through addons");
                Log.Error(e);
            }

            ExceptionUtils.DoCatched(() => 
            {
            Log.Verbose($"Finished OnCreate() of  TaskSyncArtikel with syncType = {syncType}, moduloSplit = (mod: {split.Modulo} / id: {split.Id}) for shop {shop}");
            }, false, Log.LogLevel.CORE);
        }

        /// <summary>
        /// Returns -1 when the wawi version is not accepted. Otherwise it returns the sum of the
        /// Check results, or the part summed before a logged error.
        /// </summary>
        protected override int DoWork()
        {
            int count = 0;
            try
            {
                Log.Method();

                if (TVersion.CheckWawiVersion(this.unicorn, this.wawi) == false)
                {
                    return -1;
                }

                Log.Verbose("Getting Artikel from wawi");
                switch (this.syncType)
                {
                    case SyncType.Create:
                        // Create and Add pass true as the second argument when the marketplace
                        // does not support Features.Editable.
                        count += this.Check(ActionValue.Create, !this.marketplace.Supports(Features.Editable));
                        break;

                    case SyncType.Add:
                        count += this.Check(ActionValue.Add, !this.marketplace.Supports(Features.Editable));
                        break;

                    // Delete runs two passes, and their results add up: for example 3 from Delete
                    // and 2 from Inactive return 5.
                    case SyncType.Delete:
                        count += this.Check(ActionValue.Delete);
                        count += this.Check(ActionValue.Inactive);
                        break;

                    case SyncType.Update:
                    case SyncType.Mod:
                    case SyncType.Manual:
                    case SyncType.UpdatePartial:
                        count += this.Check(ActionValue.Update);
                        break;

                    case SyncType.Warenbestand:
                        count += Check(ActionValue.WarenbestandOnly);
                        count += Check(ActionValue.WarenbestandPreiseOnly);
                        break;

                    case SyncType.Preis:
                        count += Check(ActionValue.PreiseOnly);
                        break;

                    default:
                        count += Check(ActionValue.Auto);
                        break;
                }

                // Runs HandleRest and then checks the interrupt flag, so an interrupt set during
                // the item passes stops the task before Finish.
                this.HandleRest();

                this.CheckForInterruptFlag();

                Log.Verbose("Finish()");
                marketplace.Finish();
            }
            catch (ThreadInterruptedException)
            {
                throw;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            Log.Verbose("Returning {0}", count);
            return count;
        }

        #endregion worker

        /// <summary>
        /// Fetches articles from the jtl connector and handles each one in the onItemFetched
        /// callback. The count captured in the callback is returned after the fetch finishes.
        /// </summary>
        private int CheckScheduledArtikel(ActionValue action, bool filterUnreleased)
        {
            int count = 0;

            SetJob("check scheduled artikel");

            List<Sprache> sprachen = new List<Sprache>();

            // Uses the marketplace languages minus the shop's disallowed ones, for example {de,
            // en, fr} minus {fr} gives {de, en}. On any error the full supported list is used.
            try
            {
                foreach (Sprache s in this.marketplace.SupportedLanguages)
                {
                    sprachen.Add(s);
                }

                try
                {
                    foreach (Sprache s in this.shopSettings.DisallowedLanguages)
                    {
                        if (sprachen.Contains(s))
                        {
                            sprachen.Remove(s);
                        }
                    }
                }
                catch (Exception e1)
                {
                    Log.Warning(e1);
                    sprachen = this.marketplace.SupportedLanguages;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
                sprachen = this.marketplace.SupportedLanguages;
            }

            // A null feature set is passed on as an empty list.
            var features = (this.marketplace.SupportedFeatures ?? new HashSet<Features>()).ToList();

            this.jtl.GetArtikel(
                this.wawi,
                this.unicorn,
                sprachen,
                features, 
                filterUnreleased,
                this.split,
                action,
                this.CustomArtikel,
                // onItemFetched
                (artikel) =>
                {
                    ProcessUtilsSettings.CheckAndThrottleCPU();
                    this.CheckForInterruptFlag();

                    string job = $"{this.Shop.Marketplace}: Found article {artikel} for {action}";
                    this.SetJob(job);
                    try
                    {
                        // An article already marked as in progress is not handled again, but it
                        // still counts and still fires OnArtikelFinished.
                        if (UArtikel.IsArtikelInProgress(this.unicorn, this.shop, artikel))
                        {
                            job = $"{this.Shop.Marketplace}.{action}: {artikel} already in progress";

                            Log.Info(job);
                            SetJob(job);

                            count++;
                            this.marketplace.OnArtikelFinished();
                            Log.Verbose("OnArtikelFinished()", artikel);
                            this.CheckForInterruptFlag();
                        }
                        else
                        {
                            // The mark is set before handling and removed after it, so another
                            // task that sees the same article skips it.
                            UArtikel.SetArtikelInProgress(this.unicorn, this.shop, artikel);

                            if (artikel.Emulated)
                            {
                                // An emulated article is only recorded, and not sent, when the
                                // marketplace supports no Vako feature and is not forced to
                                // emulated Vakos, or when child listing is turned off. For
                                // example, no Vako support and ForceEmulatedVakos false records
                                // success without sending, while Vako support with
                                // NoVakoChildListing false goes to HandleArtikel.
                                if((!this.marketplace.SupportsSome(Features.Vako)
                                && !(this.marketplace.Supports(Features.EmulatedVakoFlag) && this.shopSettings.ForceEmulatedVakos))
                                || this.shopSettings.NoVakoChildListing)
                                {
                                    // The prefix is added only once, so a ShopId that already
                                    // starts with it keeps its value.
                                    if (!artikel.ShopId.StartsWith(Artikel.EmulatedPrefix))
                                        artikel.ShopId = Artikel.EmulatedPrefix + artikel.ShopId;

                                    UArtikel.Success(this.unicorn, this.marketplace.Shop, artikel, string.Empty, ActionValue.Empty, true, "TaskSyncArtikel.CheckScheduledArtikel().Emulated");

                                    job = $"{this.Shop.Marketplace}: Handled {action} {artikel} (emulated)";
                                    Log.Info(job);
                                    SetJob(job);
                                }
                                else
                                {
                                    double ms = Profiler.Profile(() =>
                                    {
                                        this.HandleArtikel(artikel, action);
                                    }).TotalMilliseconds;

                                    job = $"{this.Shop.Marketplace}: Handled {action} {artikel} in {Convert.ToInt32(ms)} ms";
                                    Log.Info(job);
                                    SetJob(job);
                                }
                            }
                            else
                            {
                                double ms = Profiler.Profile(() =>
                                {
                                    this.HandleArtikel(artikel, action);
                                }).TotalMilliseconds;

                                job = $"{this.Shop.Marketplace}: Handled {action} {artikel} in {Convert.ToInt32(ms)} ms";
                                Log.Info(job);
                                SetJob(job);
                            }

                            UArtikel.RemoveArtikelInProgress(this.unicorn, this.shop, artikel);

                            count++;
                            this.marketplace.OnArtikelFinished();
                            Log.Verbose("OnArtikelFinished()", artikel);
                            this.CheckForInterruptFlag();
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        Log.Error("Could not handle {0}", artikel);
                        Log.Error(e);
                    }

                    // Runs after every item, including failed ones, whenever the marketplace
                    // supports flushing.
                    if (marketplace.Supports(Features.Flush)) marketplace.Flush();
                },
                // onInactiveItemFetched
                (inactiveArtikel) =>
                {
                    ProcessUtilsSettings.CheckAndThrottleCPU();
                    this.CheckForInterruptFlag();
                    this.HandleInactiveArtikel((Artikel)inactiveArtikel);
                },
                // onError
                (e) =>
                {
                    this.CheckForInterruptFlag();
                    Log.Error("Error on fetching artikel");
                    Log.Error(e);
                },
                marketplace.MaxPicturesOnMarketplace,
                marketplace.SteuerRelevantesLand
            );

            return count;
        }

        /// <summary>
        /// Works like CheckScheduledArtikel for Vako items, but without the in-progress marks. It
        /// also tells the fetch whether this is a Create run.
        /// </summary>
        private int CheckScheduledVakos(ActionValue action, bool filterUnreleased)
        {
            int count = 0;

            SetJob("check scheduled vakos");

            List<Sprache> sprachen = new List<Sprache>();

            try
            {
                foreach (Sprache s in this.marketplace.SupportedLanguages)
                {
                    sprachen.Add(s);
                }

                try
                {
                    foreach (Sprache s in this.shopSettings.DisallowedLanguages)
                    {
                        if (sprachen.Contains(s))
                        {
                            sprachen.Remove(s);
                        }
                    }
                }
                catch (Exception e1)
                {
                    Log.Warning(e1);
                    sprachen = this.marketplace.SupportedLanguages;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
                sprachen = this.marketplace.SupportedLanguages;
            }

            var features = (this.marketplace.SupportedFeatures ?? new HashSet<Features>()).ToList();

            this.jtl.GetVakoArtikel(
                this.wawi,
                this.unicorn,
                sprachen,
                features,
                filterUnreleased,
                this.split,
                action,
                this.CustomArtikel,
                // onItemFetched
                (vako) =>
                {
                    ProcessUtilsSettings.CheckAndThrottleCPU();
                    this.CheckForInterruptFlag();
                    
                    try
                    {
                        this.HandleVako(vako);

                        string job = $"Handled {vako}";

                        Log.Verbose(job);
                        SetJob(job);

                        count++;
                        this.marketplace.OnArtikelFinished();
                        Log.Verbose("OnArtikelFinished()", vako);
                        this.CheckForInterruptFlag();
                    }
                    catch (ThreadInterruptedException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        Log.Error("Could not handle {0}", vako);
                        Log.Error(e);
                    }

                    if (marketplace.Supports(Features.Flush)) marketplace.Flush();
                },
                (inactiveArtikel) =>
                {
                    ProcessUtilsSettings.CheckAndThrottleCPU();
                    this.CheckForInterruptFlag();
                    this.HandleInactiveArtikel(inactiveArtikel);
                },
                (e) =>
                {
                    Log.Error("Error on fetching artikel");
                    Log.Error(e);
                    this.CheckForInterruptFlag();
                },
                this.marketplace.MaxPicturesOnMarketplace,
                this.marketplace.SteuerRelevantesLand,
                this.SyncType == SyncType.Create
            );

            return count;
        }

        /// <summary>
        /// Each addon's failure is logged and the loop goes on, so later addons and the licence
        /// disposal still run. A null addon list is treated as empty.
        /// </summary>
        public override void OnDestroy()
        {
            this.marketplace?.OnDestroy();

            foreach (AddonConnector addon in this.addons ?? new List<AddonConnector>())
            {
                try 
                {
                    addon.OnDestroy(this.wawi, this.unicorn);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }
            }

            ApplicationSettings appSettings = SettingsConnector.LoadSettings(this.unicorn);
            // The counter is lowered only while it is positive, so it never goes below zero
            // through this path.
            if (appSettings.ArticleSyncActive > 0)
            {
                appSettings.ArticleSyncActive--;
                SettingsConnector.SaveSettings(this.unicorn, "Worker::TaskSyncArtikel", appSettings);
            }

            this.licence.Dispose();

            base.OnDestroy();
        }

        #region Could not deletes

        /// <summary>
        /// Each overload logs the item with shop and marketplace, then records the errors in the
        /// matching table: article, sub-object, category or variant. The object overload only logs.
        /// </summary>
        private void CouldNotDelete(Artikel artikel, List<ItemError> errors)
        {
            Log.Warning("{0} Could not delete {1}: {2}", this.shop, this.shop.Marketplace, artikel, errors.AsString());
            UArtikel.Error(this.unicorn, this.marketplace.Shop, artikel, errors);
        }

        private void CouldNotDelete(Artikel artikel, MappingObject subObject, List<ItemError> errors)
        {
            Log.Warning("{0} Could not delete {1}: {2}", this.shop, this.shop.Marketplace, subObject, errors.AsString());
            UArtikel.Error(this.unicorn, this.marketplace.Shop, artikel, subObject, errors, false);
        }

        private void CouldNotDelete(Kategorie kategorie, List<ItemError> errors)
        {
            Log.Warning("{0} Could not delete {1}: {2}", this.shop, this.shop.Marketplace, kategorie, errors.AsString());
            UKategorie.Error(this.unicorn, this.marketplace.Shop, kategorie, errors, false);
        }

        private void CouldNotDelete(VakoArtikel vako, List<ItemError> errors)
        {
            Log.Warning("{0} Could not delete {1}: {2}", this.shop, this.shop.Marketplace, vako, errors.AsString());
            UVariant.Error(this.unicorn, this.marketplace.Shop, vako, errors, false);
        }

        private void CouldNotDelete(object obj, List<ItemError> errors)
        {
            Log.Warning("{0} Could not delete {1}: {2}", this.shop, this.shop.Marketplace, obj, errors.AsString());
        }

        #endregion Could not deletes


        /// <summary>
        /// Deleted categories are checked only in a Create run over all articles, and only when the
        /// marketplace supports Features.DeletedKategorien.
        /// </summary>
        private void HandleRest()
        {
            if (this.CustomArtikel == null && syncType == SyncType.Create && this.marketplace.Supports(Features.DeletedKategorien))
            {
                this.CheckDeletedKategorien(this.wawi);
            }
        }
    }
}
