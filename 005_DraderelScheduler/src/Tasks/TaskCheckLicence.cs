/*
 * Checks the licence through a licence database connection opened inside a unicorn connection, and
 * keeps the service's LicenceActive flag in step with the result. If the check throws, validation
 * throws, or either connection cannot be opened, it loads the application settings on a new
 * unicorn connection, sets CoreAllowedToRun and OtherServicesAllowedToRun to false, stamps
 * LastRessourcesCheck and saves them, and then stops the service through core.Stop(). Errors while
 * writing those settings are swallowed, so Stop is still reached. A thread abort is reset without
 * any shutdown, and the task returns 0 on every path.
 */
using System;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    public class TaskCheckLicence : Task
    {
        /// <summary>
        /// Shared service object: its LicenceActive flag is read and written here, and its Stop
        /// ends the service on any licence or connection failure.
        /// </summary>
        private ServiceExpander core;

        public TaskCheckLicence(ServiceExpander core)
        {
            this.core = core;
        }

        protected override int DoWork()
        {
            try
            {
                // A failure to open either connection reaches the outer DatabaseException or
                // Exception handler below, not the inner ones.
                DatabaseConnector.DoWith(unicorn =>
                {
                    DatabaseConnector.DoWith(licence =>
                    {
                        try
                        {
                            try
                            {
                                //Lizenz prüfen
                                var active = Lic.CheckFullLicence(licence, Lic.GetLicence(licence));
                                // With LicenceActive starting false, the first successful check
                                // after service start also logs the banner; later, false then true
                                // logs it again.
                                if (!active)
                                {
                                    Log.Warning("Licence not active");
                                }
                                else if (!core.LicenceActive)
                                {
                                    Log.Info("=========================");
                                    Log.Info("Licence is active again!");
                                    Log.Info("=========================");
                                }
                                // Written on every successful check, so a later inactive result
                                // sets the flag back to false.
                                core.LicenceActive = active;
                            }
                            catch (Exception e)
                            {
                                Log.Error("Could not check full licence");
                                Log.Error(e);

                                //Server kontrollieren
                                try
                                {
                                    // Opens its own unicorn connection; if LoadSettings returns
                                    // null, nothing is saved, but Stop below still runs.
                                    DatabaseConnector.DoWithUnicorn(unicornIntern => {
                                        var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                        if (appSettings != null)
                                        {
                                            appSettings.CoreAllowedToRun = false;
                                            appSettings.OtherServicesAllowedToRun = false;
                                            appSettings.LastRessourcesCheck = DateTime.Now;
                                            ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                        }
                                    });
                                }
                                catch { }

                                // Stop is called whether or not the settings write succeeded,
                                // since every error in that write is caught.
                                core.Stop();
                            }
                            // Runs both after a successful check and after a failed one, because
                            // the catch above does not return.
                            Lic.Validate(licence);
                        }
                        catch (DatabaseException e)
                        {
                            Log.Error("Could not validate licence");
                            Log.Error(e);

                            //Server kontrollieren
                            try
                            {
                                DatabaseConnector.DoWithUnicorn(unicornIntern => {
                                    var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                    if (appSettings != null)
                                    {
                                        appSettings.CoreAllowedToRun = false;
                                        appSettings.OtherServicesAllowedToRun = false;
                                        appSettings.LastRessourcesCheck = DateTime.Now;
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                    }
                                });
                            }
                            catch { }

                            core.Stop();
                        }
                        catch (Exception e)
                        {
                            Log.Wtf("Could not validate licence");
                            Log.Wtf(e);

                            //Server kontrollieren
                            try
                            {
                                DatabaseConnector.DoWithUnicorn(unicornIntern => {
                                    var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                    if (appSettings != null)
                                    {
                                        appSettings.CoreAllowedToRun = false;
                                        appSettings.OtherServicesAllowedToRun = false;
                                        appSettings.LastRessourcesCheck = DateTime.Now;
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                    }
                                });
                            }
                            catch { }

                            core.Stop();
                        }
                    }, new LicenceLogin());
                }, new UnicornLogin());
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch(DatabaseException e)
            {
                Log.Error("Could not connect to unicorn/licence database");
                Log.Error(e);

                //Server kontrollieren
                try
                {
                    DatabaseConnector.DoWithUnicorn(unicornIntern => {
                        var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                        if (appSettings != null)
                        {
                            appSettings.CoreAllowedToRun = false;
                            appSettings.OtherServicesAllowedToRun = false;
                            appSettings.LastRessourcesCheck = DateTime.Now;
                            ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                        }
                    });
                }
                catch { }

                //Service beenden
                core.Stop();
            }
            catch(Exception e)
            {
                Log.Wtf("Could not connect to unicorn/licence database");
                Log.Wtf(e);

                //Server kontrollieren
                try
                {
                    DatabaseConnector.DoWithUnicorn(unicornIntern => {
                        var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                        if (appSettings != null)
                        {
                            appSettings.CoreAllowedToRun = false;
                            appSettings.OtherServicesAllowedToRun = false;
                            appSettings.LastRessourcesCheck = DateTime.Now;
                            ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                        }
                    });
                }
                catch { }

                //Service beenden
                core.Stop();
            }

            // The result is 0 whether the licence was active, inactive or the service was stopped.
            return 0;
        }
    }
}
