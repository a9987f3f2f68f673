/*
 * Fills a shop article with catalogue data from the Icecat XML server and writes it back into the
 * Wawi database. OnCreate copies the shop settings into fields and, when catalogue data is on and
 * the stored last check is at least a day old, saves the current time back into the settings.
 * Apply checks those fields and a per-article date attribute, then looks the product up by EAN and
 * afterwards by MPN plus manufacturer, each in the preferred language and then in English. The
 * first successful response goes through VerarbeiteResponse, which merges it into the in-memory
 * article and stamps the date attribute, and then through SendToWawi, which saves article,
 * manufacturer, attributes and pictures. Request builds the query string and HttpGet performs the
 * download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using System.Text;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.NewTable;
using TArtikel = Draderel.Wawi.JTL.NewTable.TArtikel;
using TArtikelBeschreibung = Draderel.Wawi.JTL.NewTable.TArtikelBeschreibung;
using THersteller = Draderel.Wawi.JTL.NewTable.THersteller;

namespace Draderel.Addon.Katalogdaten.icecat {
    /// <summary>
    /// Relies on shop and shopSettings from the base class; OnCreate must run before Apply, because
    /// until then icecatActive is false and Apply returns at once.
    /// </summary>
    public class IcecatConnector : KatalogDatenConnector {
        /// <summary>
        /// The full credentials are used by Request only when both fullUsername and fullPassword
        /// have content; otherwise both normal constants are sent together.
        /// </summary>
        string fullUsername;
        string fullPassword;
        /// <summary>
        /// Sent as the lang parameter; OnCreate turns null into "de" and "german" in any letter
        /// case into "de", and only an exact "en" suppresses the English retry in Apply.
        /// </summary>
        string preferedLanguage;
        /// <summary>
        /// Selects the re-fetch window in hasProduktDatenblatt, defaulting to "month"; a value
        /// matching none of its cases lets every eligible article be fetched again on each run.
        /// </summary>
        string updateIntervall;

        /// <summary>
        /// Used by Request whenever the full username or password is missing.
        /// </summary>
        const string NormalUsername = "YOUR_ICECAT_USERNAME";
        const string NormalPassword = "YOUR_ICECAT_PASSWORD";

        /// <summary>
        /// OnCreate sets all four flags from the same Katalogdaten setting, so they start equal;
        /// because they are public, other code can still change them one by one.
        /// </summary>
        public bool icecatActive = false;
        public bool icecatActiveDescription = false;
        public bool icecatActiveAttribute = false;
        public bool icecatActivePicture = false;

        /// <summary>
        /// Name of the Wawi article attribute whose value holds the dd.MM.yyyy date of the last
        /// successful lookup; VerarbeiteResponse writes it and hasProduktDatenblatt reads it.
        /// </summary>
        const string attributLastUse = "unicorn|Katalogdaten|last update I";

        /// <summary>
        /// Starting five days back makes the one-day tests in OnCreate and Apply treat a shop with
        /// no stored check time as overdue.
        /// </summary>
        public DateTime icecatLastCheck = System.DateTime.Now.AddDays(-5);


        /// <summary>
        /// Initialises a new instance of the <see cref="IcecatConnector"/> class.
        /// </summary>
        public IcecatConnector(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings) {
        }

        /// <summary>
        /// Reads all settings once; the fields set here drive every later Apply call on this
        /// instance.
        /// </summary>
        public override void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn) {
            base.OnCreate(wawi, unicorn);
            fullUsername = shopSettings.IcecatFullUsername;
            fullPassword = shopSettings.IcecatFullPassword;
            // Examples: a null setting gives "de", "German" gives "de", and "fr" stays "fr".
            preferedLanguage = shopSettings.IcecatPreferedLanguage ?? "de";
            if (preferedLanguage.ToLower().Equals("german")) {
                preferedLanguage = "de";
            }
            updateIntervall = shopSettings.IcecatUpdateIntervall ?? "month";
            icecatActive = shopSettings.Katalogdaten;
            icecatActiveDescription = shopSettings.Katalogdaten;
            icecatActiveAttribute = shopSettings.Katalogdaten;
            icecatActivePicture = shopSettings.Katalogdaten;

            // An empty or missing value keeps the five-days-back default of icecatLastCheck.
            string lastCheck = shopSettings.IcecatLastCheck;

            if (TextUtils.HasContent(lastCheck)) {
                // DateTime.Parse uses the current culture, the same one ToString uses below when
                // the value is written; text it cannot read throws out of OnCreate.
                icecatLastCheck = System.DateTime.Parse(lastCheck);
            }

            if (icecatActive) {
                // The settings are reloaded from the unicorn database, so only IcecatLastCheck
                // changes; the field icecatLastCheck on this instance keeps the value read above.
                // Example: a check stored two days ago passes this test and is replaced by the
                // current time.
                if(icecatLastCheck <= System.DateTime.Now.AddDays(-1)) {
                    ShopSettings updateShopsettings = SettingsConnector.LoadSettings(unicorn, shop);
                    updateShopsettings.IcecatLastCheck = System.DateTime.Now.ToString();
                    SettingsConnector.SaveSettings(unicorn, typeof(IcecatConnector).Name, shop, updateShopsettings);
               }
            }
        }

        /// <summary>
        /// Runs once per article; at most one successful lookup is applied, since every success
        /// path returns right after SendToWawi.
        /// </summary>
        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel) {
            // Continues only when icecatLastCheck lies more than one day back. Example: a check 30
            // hours ago is earlier than now minus 24 hours, so processing goes on; a check 2 hours
            // ago returns here.
            if(!icecatActive || icecatLastCheck >= System.DateTime.Now.AddDays(-1)) {
                return;
            }
            // True means the article was already filled within the configured interval.
            if (hasProduktDatenblatt(wawi, artikel)) {
                return;
            }
            // A lookup needs either an EAN or an MPN together with a manufacturer object; with
            // neither there is nothing to search by.
            if (!TextUtils.HasContent(artikel.Ean) && !(TextUtils.HasContent(artikel.Mpn) && artikel.Hersteller != null)) {
                return;
            }
            
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            IcecatResponse icecatResponse;

            // The EAN lookup comes first; when it succeeds, the MPN lookup is not attempted.
            if (TextUtils.HasContent(artikel.Ean)) {
                Log.Info("Get icecat Data for Artikel: " + artikel.Name + " / EAN: " + artikel.Ean);
                parameters["ean_upc"] = artikel.Ean;
                parameters["lang"] = preferedLanguage;
                icecatResponse = Request(parameters);
                if (icecatResponse.Success == SuccessValue.Success) {
                    artikel = this.VerarbeiteResponse(wawi, artikel, icecatResponse);
                    SendToWawi(wawi, artikel);
                    return;
                } else {
                    // String.Equals is case-sensitive here, so "EN" as preferred language still
                    // triggers a second request with "en".
                    if (!preferedLanguage.Equals("en")) {
                        parameters["lang"] = "en";
                        icecatResponse = Request(parameters);
                        if (icecatResponse.Success == SuccessValue.Success) {
                            artikel = this.VerarbeiteResponse(wawi, artikel, icecatResponse);
                            SendToWawi(wawi, artikel);
                            return;
                        }
                    }
                }
                // A new dictionary is needed because Request joins every key it holds, and ean_upc
                // must not be sent along with prod_id and vendor.
                parameters = new Dictionary<string, object>();
            }
            // When every lookup fails nothing is written, not even the date attribute, so the
            // article stays eligible for the next run.
            if (TextUtils.HasContent(artikel.Mpn) && artikel.Hersteller != null) {
                // http://data.Icecat.biz/xml_s3/xml_server3.cgi?prod_id=Canon PowerShot TX1;vendor=Canon;lang=de;output=productxml
                System.Console.WriteLine("Get icecat Data for Artikel: " + artikel.Name + " / MPN: " + artikel.Mpn + " Producer: " + artikel.Hersteller.Name);
                // The query sends prod_id, vendor and lang as prod_id=...;vendor=...;lang=..., in
                // the order they are added here.
                parameters["prod_id"] = artikel.Mpn;
                parameters["vendor"] = artikel.Hersteller.Name;
                parameters["lang"] = preferedLanguage;
                icecatResponse = Request(parameters);
                if (icecatResponse.Success == SuccessValue.Success) {
                    artikel = this.VerarbeiteResponse(wawi, artikel, icecatResponse);
                    SendToWawi(wawi, artikel);
                    return;
                }else {
                    if (!preferedLanguage.Equals("en")) {
                        parameters["lang"] = "en";
                        icecatResponse = Request(parameters);
                        if (icecatResponse.Success == SuccessValue.Success) {
                            artikel = this.VerarbeiteResponse(wawi, artikel, icecatResponse);
                            SendToWawi(wawi, artikel);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the article should be skipped because its date attribute is still
        /// inside the update interval; no attribute row gives false.
        /// </summary>
        private Boolean hasProduktDatenblatt(DatabaseConnector wawi, Artikel artikel) {
            TArtikelAttribute attr = new TArtikelAttribute();
            try {
                // If the query throws, attr keeps the fresh non-null instance created above, so
                // the date checks below still run on that instance.
                attr = wawi.Select<TArtikelAttribute>()
                        .Where(TArtikelAttribute.Columns.Artikel, artikel.WawiId)
                        .Where(TArtikelAttribute.Columns.Name, attributLastUse)
                        .ExecuteFirst();
            }catch (System.Exception ex) {
                Log.Warning(ex.Message);
            }

            if (attr != null){
                // Starting at now means a stored value ParseExact cannot read counts as changed
                // just now, which makes every known interval return true.
                DateTime dateOfLastChange = System.DateTime.Now;

                try{
                    // The format must match the one VerarbeiteResponse writes with
                    // ToString("dd.MM.yyyy").
                    dateOfLastChange = System.DateTime.ParseExact(attr.Value, "dd.MM.yyyy", null);
                }catch (System.Exception ex){
                    Log.Warning(ex.Message);
                }

                // Matches the English and German spellings in lower case. Example: with "week", a
                // date six days back plus 7 days lies in the future, so the article is skipped;
                // eight days back gives false and it is fetched again.
                switch(updateIntervall.ToLower()){
                    // With a one-off interval, any existing date attribute blocks further lookups
                    // for that article.
                    case "never":
                    case "einmalig":
                        return true;
                    case "day":
                    case "täglich":
                        return dateOfLastChange.AddDays(1) >= System.DateTime.Now;
                    case "week":
                    case "wöchentlich":
                        return dateOfLastChange.AddDays(7) >= System.DateTime.Now;
                    case "month":
                    case "monatlich":
                        // AddMonths counts calendar months, so the window length follows the month
                        // the date falls in.
                        return dateOfLastChange.AddMonths(1) >= System.DateTime.Now;
                    case "year":
                    case "jährlich":
                        return dateOfLastChange.AddYears(1) >= System.DateTime.Now;

                }
            }
            // Reached when no attribute row exists or the interval matches no case.
            return false;
        }


        /// <summary>
        /// Persists the merged article; the steps are independent, so a missing article row still
        /// lets the manufacturer, attribute and picture steps run.
        /// </summary>
        private void SendToWawi(DatabaseConnector wawi, Artikel artikel) {
            TArtikel ArtikelWawi = new TArtikel();
            try {
                // If this query throws, ArtikelWawi stays the fresh non-null instance, and the
                // description lookup below uses that instance's Id.
                ArtikelWawi = wawi.Select<TArtikel>()
                                   .Where(TArtikel.Columns.ID, artikel.WawiId)
                                   .ExecuteFirst();
            } catch (System.Exception ex) {
                Log.Warning(ex.Message);
            }

            // The description is only read when the stock row exists.
            TArtikelBeschreibung beschreibung = ArtikelWawi == null ? null : wawi.Select<TArtikelBeschreibung>()
                               .Where(TArtikelBeschreibung.Columns.Artikel, ArtikelWawi.Id)
                               .ExecuteFirst() ?? new TArtikelBeschreibung();

           

            // Name, HAN, barcode and modification time are written only when an article row
            // exists; the description row is saved whether it was found or newly created.
            if (ArtikelWawi != null) {
                beschreibung.Name = artikel.Name;
                ArtikelWawi.HAN = artikel.Mpn;
                ArtikelWawi.Barcode = artikel.Ean;
                ArtikelWawi.Mod = System.DateTime.Now;

                // The texts copied here are the ones VerarbeiteResponse has already merged, so
                // existing text is kept and the Icecat text is appended.
                if (icecatActiveDescription) {
                    beschreibung.Beschreibung = artikel.Beschreibung;
                    beschreibung.KurzBeschreibung = artikel.KurzBeschreibung;
                }

                wawi.Save(ArtikelWawi);
                wawi.Save(beschreibung);

                // Records the change in the article log with "(Katalogdaten)" as the source
                // marker.
                TLog.ArticleChanged(wawi, shop, artikel, "(Katalogdaten)");
            }

            // The lookup reads artikel.Hersteller.Name, so this step expects the article to carry
            // a manufacturer object.
            THersteller hersteller = new THersteller();
            try {
                hersteller = wawi.Select<THersteller>()
                                 .Where(THersteller.Columns.Name, artikel.Hersteller.Name)
                                 .ExecuteFirst();
            } catch (Exception ex) {
                Log.Warning(ex.Message);
            }
            // A manufacturer is inserted only when no row with that exact name exists; a query
            // that throws leaves the fresh non-null instance, so nothing is inserted.
            if (hersteller == null) {
                THersteller newhersteller = new THersteller();
                newhersteller.Name = artikel.Hersteller.Name;
                wawi.Save(newhersteller);
            }


            // Each feature from the response becomes a text attribute of the article, matched to
            // existing rows by article and name.
            if (icecatActiveAttribute) {
                foreach (ArtikelAttribut attribut in artikel.ArtikelAttribute) {
                    // The title is shortened in place on the article's own object, so the lookup
                    // and any new row use the same 44-character value; a 50-character title keeps
                    // its first 44 characters.
                    attribut.Titel = attribut.Titel.Length > 44 ? attribut.Titel.Substring(0, 44) : attribut.Titel;

                    TAttribut attributwawi = new TAttribut();
                    try {
                        attributwawi = wawi.Select<TAttribut>()
                                           .Where(TAttribut.Columns.Artikel, artikel.WawiId)
                                           .Where(TAttribut.Columns.CName, attribut.Titel)
                                           .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex.Message);
                    }
                    // When the attribute is new, its text is saved first, then read back by the id
                    // the insert gave it.
                    if (attributwawi == null) {
                        TTextattr textAttribut = new TTextattr();
                        textAttribut.Value = attribut.Wert;
                        
                        wawi.Save(textAttribut);
                        TTextattr textwawi = new TTextattr();
                        try {
                            textwawi = wawi.Select<TTextattr>()
                                           .Where(TTextattr.Columns.Id, textAttribut.Id)
                                           .ExecuteFirst();
                        } catch (Exception ex) {
                            Log.Warning(ex.Message);
                        }
                        // The attribute row is created only when the saved text row can be read
                        // back; otherwise the text row stays without an attribute pointing at it.
                        if (textwawi != null) {
                            TAttribut newattributwawi = new TAttribut();
                            newattributwawi.Artikel = artikel.WawiId;
                            newattributwawi.Name = attribut.Titel;
                            newattributwawi.Text = textwawi.Id;
                            wawi.Save(newattributwawi);
                        }
                    }else {
                        // For an existing attribute the linked text row is updated in place, or,
                        // when that row is missing, a new text row is created and the attribute is
                        // pointed at it.
                        TTextattr textwawi = new TTextattr();
                        try {
                            textwawi = wawi.Select<TTextattr>()
                                           .Where(TTextattr.Columns.Id, attributwawi.Text)
                                           .ExecuteFirst();
                        } catch (Exception ex) {
                            Log.Warning(ex.Message);
                        }

                        if (textwawi != null) {
                            textwawi.Value = attribut.Wert;
                            wawi.Save(textwawi);
                        }else {
                            TTextattr newTextAttribut = new TTextattr();
                            newTextAttribut.Value = attribut.Wert;
                            wawi.Save(newTextAttribut);

                            TTextattr textNewwawi = new TTextattr();
                            try {
                                textNewwawi = wawi.Select<TTextattr>()
                                               .Where(TTextattr.Columns.Id, newTextAttribut.Id)
                                               .ExecuteFirst();
                            } catch (Exception ex) {
                                Log.Warning(ex.Message);
                            }
                            // Only when the new text row is read back is the attribute re-linked
                            // and saved.
                            if (textNewwawi != null) {
                                attributwawi.Text = textNewwawi.Id;
                                attributwawi.String = 0;
                                wawi.Save(attributwawi);
                            }
                        }
                    }
                }
            }

            // Pictures come from VerarbeiteResponse and are inserted as new rows unless one with
            // the same size is already stored.
            if (icecatActivePicture) {
                foreach (ArtikelBild artikelBild in artikel.ArtikelBilder) {
                    // Pictures whose download failed carry a null or empty byte array and are
                    // skipped.
                    if (artikelBild.Image == null || artikelBild.Image.Length == 0) {
                        continue;
                    }
                    // Duplicates are recognised by article and BInet equal to the size in KB.
                    // Example: a 120 KB picture is skipped when the article already has a row with
                    // BInet 120.
                    if (
                        wawi.Select<TArtikelBildFull>()
                        .Where(TArtikelBildFull.Columns.FArtikel, artikel.WawiId)
                        .Where(TArtikelBildFull.Columns.BInet, Convert.ToInt32(artikelBild.Size))
                        .ExecuteFirst() != null) {
                        continue;
                    }
                    TArtikelBildFull wawiArtikelBild = new TArtikelBildFull();
                    wawiArtikelBild.Artikel = Convert.ToInt32(artikel.WawiId);
                    wawiArtikelBild.Path = string.Empty;
                    wawiArtikelBild.Pict = artikelBild.Image;
                    wawiArtikelBild.Size = Convert.ToInt32(artikelBild.Size);
                    wawiArtikelBild.DelInet = "N";
                    wawiArtikelBild.Inet = "N";
                    // The modification time is stored as text in this exact format.
                    wawiArtikelBild.Mod = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
                    wawiArtikelBild.MainArtikelBild = 0;
                    

                    // When the article already has pictures, the new one is numbered after the
                    // highest ArtikelBildLfd and gets the next free shop slot.
                    if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.FArtikel, artikel.WawiId).ExecuteFirst() != null) {
                        // Example: existing numbers 1, 2 and 3 give a maximum of 3, so the new
                        // picture gets Nr 4; Convert.ToByte throws once the result exceeds 255.
                        long count = wawi.AggregateFunction<TArtikelBildFull>(0).Max(TArtikelBildFull.Columns.ArtikelBildLfd)
                                .Where(TArtikelBildFull.Columns.FArtikel, artikel.WawiId)
                                .ExecuteInt64();

                        // A maximum of zero or less falls back to number 1.
                        if (count > 0) {
                            wawiArtikelBild.Nr = Convert.ToByte(count + 1);
                        } else {
                            wawiArtikelBild.Nr = 1;
                        }

                        // The picture takes the first free shop slot of "01" to "03"; with all
                        // three taken it gets no slot.
                        if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.FArtikel, artikel.WawiId).Where(TArtikelBildFull.Columns.InetPict, "01").ExecuteFirst() == null) {
                            wawiArtikelBild.InetPict = "01";
                        } else if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.FArtikel, artikel.WawiId).Where(TArtikelBildFull.Columns.InetPict, "02").ExecuteFirst() == null) {
                            wawiArtikelBild.InetPict = "02";
                        } else if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.FArtikel, artikel.WawiId).Where(TArtikelBildFull.Columns.InetPict, "03").ExecuteFirst() == null) {
                            wawiArtikelBild.InetPict = "03";
                        } else {
                            wawiArtikelBild.InetPict = string.Empty;
                        }
                    } else {
                        // The first picture of an article is numbered 1 and takes shop slot "01".
                        wawiArtikelBild.Nr = 1;
                        wawiArtikelBild.InetPict = "01";
                    }


                    // Insert rather than Save, so each picture reaching this point adds a new row.
                    wawi.Insert(wawiArtikelBild);
                }
            }
        }

        /// <summary>
        /// Returns the image bytes, or null when the request fails, the status is not accepted or
        /// the content is not an image.
        /// </summary>
        private byte[] DownloadRemoteImageFile(string uri) {
            System.Console.WriteLine("Download Artikelbild from " + uri);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Proxy = ProxyUtils.DefaultProxy;
            HttpWebResponse response;
            try {
                // GetResponse throws a WebException for error statuses, so those end up in the
                // catch and return null.
                response = (HttpWebResponse)request.GetResponse();
            } catch (Exception) {
                System.Console.WriteLine("No Picture found on " + uri);
                return null;
            }

            // HttpWebRequest follows redirects by default, so 301 and 302 are accepted here as
            // well as 200; the Content-Type must start with "image" in any letter case.
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.MovedPermanently || response.StatusCode == HttpStatusCode.Found) {
                if (response.ContentType.StartsWith("image", StringComparison.OrdinalIgnoreCase)) {
                    // The body is copied in 16 KB chunks until Read returns 0, then handed back as
                    // one array.
                    const int bufferSize = 16384;
                    byte[] buffer = new byte[bufferSize];
                    using (Stream stream = response.GetResponseStream()) {
                        using (MemoryStream ms = new MemoryStream()) {
                            int read;
                            while ((read = stream.Read(buffer, 0, bufferSize)) > 0) {
                                ms.Write(buffer, 0, read);
                            }

                            System.Console.WriteLine("Download finished");
                            return ms.ToArray();
                        }
                    }
                }
            }
            System.Console.WriteLine("No Picture found on " + uri);
            return null;
        }

        /// <summary>
        /// Fills the same Artikel instance in place and returns it; the date attribute is saved
        /// here, before SendToWawi runs.
        /// </summary>
        private Artikel VerarbeiteResponse(DatabaseConnector wawi, Artikel artikel, IcecatResponse icecatResponse) {

            // The name is taken from the response only when the article has none.
            if (!TextUtils.HasContent(artikel.Name)) {
                artikel.Name = icecatResponse.Result.Name;
                Log.Info("got new name data for {0}: {1}", artikel.Name, icecatResponse.Result.Name);
            }
            if (artikel.Hersteller != null && !TextUtils.HasContent(artikel.Hersteller.Name)) {
                // The manufacturer name is the title with the product name removed. Example: Title
                // "Brand Model7" and Name "Model7" give "Brand " with the trailing space kept.
                artikel.Hersteller.Name = icecatResponse.Result.Title.Replace(icecatResponse.Result.Name, string.Empty);
                Log.Info("got new hersteller data for {0}: {1}", artikel.Name, icecatResponse.Result.Title.Replace(icecatResponse.Result.Name, string.Empty));
            }
            // MPN and EAN are replaced by the response's values whenever they differ, even when
            // the lookup used the other code.
            if (artikel.Mpn == null || !artikel.Mpn.Equals(icecatResponse.Result.ProdId)) {
                artikel.Mpn = icecatResponse.Result.ProdId;
                Log.Info("got new mpn data for {0}: {1}", artikel.Name, icecatResponse.Result.ProdId);
            }
            if (artikel.Ean == null || !artikel.Ean.Equals(icecatResponse.Result.EAN)) {
                artikel.Ean = icecatResponse.Result.EAN;
                Log.Info("got new ean data for {0}: {1}", artikel.Name, icecatResponse.Result.EAN);
            }
            
            // At most one main picture is added, taken from the first of High, 500x500, Low and
            // Thumb whose URL has content, is not "0" and whose size is above 0 and below 2936013;
            // each gallery entry is checked the same way afterwards.
            if (icecatActivePicture) {
                if (TextUtils.HasContent(icecatResponse.Result.HighPic) && !icecatResponse.Result.HighPic.Equals("0") && Convert.ToInt64(icecatResponse.Result.HighPicSize) > 0 && Convert.ToInt64(icecatResponse.Result.HighPicSize) < 2936013) {
                    Log.Info("got new picture for {0}", artikel.Name);
                    ArtikelBild artikelBild = new ArtikelBild();
                    // Only a picture added to an empty list becomes visible and default; once it
                    // is added the list is no longer empty, so later pictures do not get those
                    // flags.
                    if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                        artikelBild.AutoVisible = true;
                        artikelBild.DefaultImage = true;
                    }


                    // The size is stored in whole kilobytes; 250000 bytes / 1024 gives 244.
                    artikelBild.Size = Convert.ToInt64(icecatResponse.Result.HighPicSize) / 1024;
                    artikelBild.LastChange = System.DateTime.Now;
                    // A failed download leaves Image null; the picture is still added, and
                    // SendToWawi skips it.
                    artikelBild.Image = DownloadRemoteImageFile(icecatResponse.Result.HighPic);
                    artikelBild.Url = icecatResponse.Result.HighPic;
                    artikel.ArtikelBilder.Add(artikelBild);
                }
                else if (TextUtils.HasContent(icecatResponse.Result.Pic500x500) && !icecatResponse.Result.Pic500x500.Equals("0") && Convert.ToInt64(icecatResponse.Result.Pic500x500Size) > 0 && Convert.ToInt64(icecatResponse.Result.Pic500x500Size) < 2936013) {
                    Log.Info("got new picture for {0}", artikel.Name);
                    ArtikelBild artikelBild = new ArtikelBild();
                    if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                        artikelBild.AutoVisible = true;
                        artikelBild.DefaultImage = true;
                    }


                    artikelBild.Size = Convert.ToInt64(icecatResponse.Result.Pic500x500Size) / 1024;
                    artikelBild.LastChange = System.DateTime.Now;
                    artikelBild.Image = DownloadRemoteImageFile(icecatResponse.Result.Pic500x500);
                    artikelBild.Url = icecatResponse.Result.Pic500x500;
                    artikel.ArtikelBilder.Add(artikelBild);
                } else if (TextUtils.HasContent(icecatResponse.Result.LowPic) && !icecatResponse.Result.LowPic.Equals("0") && Convert.ToInt64(icecatResponse.Result.LowPicSize) > 0 && Convert.ToInt64(icecatResponse.Result.LowPicSize) < 2936013) {
                    Log.Info("got new picture for {0}", artikel.Name);
                    ArtikelBild artikelBild = new ArtikelBild();
                    if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                        artikelBild.AutoVisible = true;
                        artikelBild.DefaultImage = true;
                    }


                    artikelBild.Size = Convert.ToInt64(icecatResponse.Result.LowPicSize) / 1024;
                    artikelBild.LastChange = System.DateTime.Now;
                    artikelBild.Image = DownloadRemoteImageFile(icecatResponse.Result.LowPic);
                    artikelBild.Url = icecatResponse.Result.LowPic;
                    artikel.ArtikelBilder.Add(artikelBild);
                }
                else if (TextUtils.HasContent(icecatResponse.Result.ThumbPic) && !icecatResponse.Result.ThumbPic.Equals("0") && Convert.ToInt64(icecatResponse.Result.ThumbPicSize) > 0 && Convert.ToInt64(icecatResponse.Result.ThumbPicSize) < 2936013) {
                    Log.Info("got new picture for {0}", artikel.Name);
                    ArtikelBild artikelBild = new ArtikelBild();
                    if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                        artikelBild.AutoVisible = true;
                        artikelBild.DefaultImage = true;
                    }


                    artikelBild.Size = Convert.ToInt64(icecatResponse.Result.ThumbPicSize) / 1024;
                    artikelBild.LastChange = System.DateTime.Now;
                    artikelBild.Image = DownloadRemoteImageFile(icecatResponse.Result.ThumbPic);
                    artikelBild.Url = icecatResponse.Result.ThumbPic;
                    artikel.ArtikelBilder.Add(artikelBild);
                }

                // Each gallery entry adds at most one picture, choosing its largest acceptable
                // variant in the order Pic, 500x500, Low, Thumb.
                foreach (Gallery image in icecatResponse.Result.ProductGallery) {
                    if (TextUtils.HasContent(image.Pic) && !image.Pic.Equals("0") && Convert.ToInt64(image.Size) > 0 && Convert.ToInt64(image.Size) < 2936013) {
                        Log.Info("got new picture for {0}", artikel.Name);
                        ArtikelBild artikelBild = new ArtikelBild();
                        if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                            artikelBild.AutoVisible = true;
                            artikelBild.DefaultImage = true;
                        }


                        artikelBild.Size = Convert.ToInt64(image.Size) / 1024;
                        artikelBild.LastChange = System.DateTime.Now;
                        artikelBild.Image = DownloadRemoteImageFile(image.Pic);
                        artikelBild.Url = image.Pic;
                        artikel.ArtikelBilder.Add(artikelBild);
                    } else if (TextUtils.HasContent(image.Pic500x500) && !image.Pic500x500.Equals("0") && Convert.ToInt64(image.Pic500x500Size) > 0 && Convert.ToInt64(image.Pic500x500Size) < 2936013) {
                        Log.Info("got new picture for {0}", artikel.Name);
                        ArtikelBild artikelBild = new ArtikelBild();
                        if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                            artikelBild.AutoVisible = true;
                            artikelBild.DefaultImage = true;
                        }


                        artikelBild.Size = Convert.ToInt64(image.Pic500x500Size) / 1024;
                        artikelBild.LastChange = System.DateTime.Now;
                        artikelBild.Image = DownloadRemoteImageFile(image.Pic500x500);
                        artikelBild.Url = image.Pic500x500;
                        artikel.ArtikelBilder.Add(artikelBild);
                    } else if (TextUtils.HasContent(image.LowPic) && !image.LowPic.Equals("0") && Convert.ToInt64(image.LowSize) > 0 && Convert.ToInt64(image.LowSize) < 2936013) {
                        Log.Info("got new picture for {0}", artikel.Name);
                        ArtikelBild artikelBild = new ArtikelBild();
                        if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                            artikelBild.AutoVisible = true;
                            artikelBild.DefaultImage = true;
                        }


                        artikelBild.Size = Convert.ToInt64(image.LowSize) / 1024;
                        artikelBild.LastChange = System.DateTime.Now;
                        artikelBild.Image = DownloadRemoteImageFile(image.LowPic);
                        artikelBild.Url = image.LowPic;
                        artikel.ArtikelBilder.Add(artikelBild);
                    } else if (TextUtils.HasContent(image.ThumbPic) && !image.ThumbPic.Equals("0") && Convert.ToInt64(image.ThumbSize) > 0 && Convert.ToInt64(image.ThumbSize) < 2936013) {
                        Log.Info("got new picture for {0}", artikel.Name);
                        ArtikelBild artikelBild = new ArtikelBild();
                        if (artikel.ArtikelBilder == null || artikel.ArtikelBilder.Count == 0) {
                            artikelBild.AutoVisible = true;
                            artikelBild.DefaultImage = true;
                        }


                        artikelBild.Size = Convert.ToInt64(image.ThumbSize) / 1024;
                        artikelBild.LastChange = System.DateTime.Now;
                        artikelBild.Image = DownloadRemoteImageFile(image.ThumbPic);
                        artikelBild.Url = image.ThumbPic;
                        artikel.ArtikelBilder.Add(artikelBild);
                    }
                }
            }

            // Empty descriptions are filled; otherwise the Icecat text is appended after
            // "<br><br>" unless it is already contained. Example: "A" with LongDesc "B" becomes
            // "A<br><br>B", and a later run leaves it unchanged.
            if (icecatActiveDescription) {
                if (!TextUtils.HasContent(artikel.Beschreibung)) {
                    artikel.Beschreibung = icecatResponse.Result.LongDesc;
                    Log.Info("got new description data for {0}: {1}", artikel.Name, icecatResponse.Result.LongDesc);
                } else {
                    if (!artikel.Beschreibung.Contains(icecatResponse.Result.LongDesc)) {
                        artikel.Beschreibung = artikel.Beschreibung + "<br><br>" + icecatResponse.Result.LongDesc;
                        Log.Info("updated description data for {0}: {1}", artikel.Name, icecatResponse.Result.LongDesc);
                    }
                }

                // The short description follows the same fill-or-append rule as the long one.
                if (!TextUtils.HasContent(artikel.KurzBeschreibung)) {
                    artikel.KurzBeschreibung = icecatResponse.Result.ShortDesc;
                    Log.Info("got new short description data for {0}: {1}", artikel.Name, icecatResponse.Result.ShortDesc);
                } else {
                    if (!artikel.KurzBeschreibung.Contains(icecatResponse.Result.ShortDesc)) {
                        artikel.KurzBeschreibung = artikel.KurzBeschreibung + "<br><br>" + icecatResponse.Result.ShortDesc;
                        Log.Info("updated short description data for {0}: {1}", artikel.Name, icecatResponse.Result.ShortDesc);
                    }
                }
            }
            // Features are only added to the in-memory list here; SendToWawi decides per title
            // whether to create or update a row.
            if (icecatActiveAttribute) {
                foreach (Feature feature in icecatResponse.Result.ProductFeature) {
                    ArtikelAttribut attribut = new ArtikelAttribut {Titel = feature.Key, Wert = feature.Value};
                    artikel.ArtikelAttribute.Add(attribut);
                    Log.Info("got new attribute data for {0}: {1}", artikel.Name, string.Format("{0}: {1}", attribut.Titel, attribut.Wert));
                }
            }

            // Stamps today's date into the attribute hasProduktDatenblatt reads, creating the row
            // when it is missing; this is what holds the article back until the interval has
            // passed.
            TArtikelAttribute attr = new TArtikelAttribute();
            try {
                attr = wawi.Select<TArtikelAttribute>()
                            .Where(TArtikelAttribute.Columns.Artikel, artikel.WawiId)
                            .Where(TArtikelAttribute.Columns.Name, attributLastUse)
                            .ExecuteFirst();
            }catch(Exception ex) {
                Log.Warning(ex.Message);
            }

            if(attr == null) {
                attr = new TArtikelAttribute();
                attr.Artikel = Convert.ToInt32(artikel.WawiId);
                attr.Name = attributLastUse;
            }
            // Written with the same dd.MM.yyyy pattern ParseExact expects.
            attr.Value = System.DateTime.Now.ToString("dd.MM.yyyy");

            wawi.Save(attr);

            return artikel;
        }

        /// <summary>
        /// Returns the response body, or null for 401 and 404; other web errors are logged and
        /// rethrown to the caller.
        /// </summary>
        private string HttpGet(string uri, string username, string password) {
            string result;
            using (WebClient client = new WebClient {
                Proxy = ProxyUtils.DefaultProxy
            }) {
                // Credentials are attached only when both username and password are non-empty.
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password)) {
                    client.Credentials = new NetworkCredential(username, password);
                }
                try {
                    result = new StreamReader(client.OpenRead(uri)).ReadToEnd();
                } catch(WebException ex) {
                    var response = ex.Response as HttpWebResponse;
                    if(response != null && (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.NotFound)) {
                        result = null;
                    }else {
                        Log.Warning(ex);
                        throw;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Builds key=value pairs joined by ";" in the dictionary's enumeration order and always
        /// appends output=productxml. Example: ean_upc=123 and lang=de give
        /// "ean_upc=123;lang=de;output=productxml".
        /// </summary>
        private IcecatResponse Request(Dictionary<string, object> parameters) {
            StringBuilder sb = new StringBuilder();
            // The flag turns true after the first pair is written, so every later pair gets a
            // leading ";".
            bool first = false;
            foreach (string param in parameters.Keys) {
                if (first) {
                    sb.Append($";{param}={parameters[param]}");
                } else {
                    sb.Append($"{param}={parameters[param]}");
                    first = true;
                }
            }
            sb.Append(";output=productxml");

            // https://data.Icecat.biz/xml_s3/xml_server3.cgi?prod_id=Canon PowerShot TX1;vendor=Canon;lang=de;output=productxml
            string uri = (System.Configuration.ConfigurationManager.AppSettings["IcecatUrl"] ?? "https://data.Icecat.biz/xml_s3/xml_server3.cgi?") + sb;
            // OR-ing adds TLS 1.2 to the protocols already allowed instead of replacing them; the
            // setting is process-wide and applies to all later connections.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            bool hasFullCredentials = TextUtils.HasContent(fullUsername) && TextUtils.HasContent(fullPassword);
            string username = (hasFullCredentials ? fullUsername : NormalUsername);
            string password = (hasFullCredentials ? fullPassword : NormalPassword);

            // A null body from HttpGet (401 or 404) is passed on to IcecatResponse, and Apply then
            // checks its Success value before using Result.
            return new IcecatResponse(this.HttpGet(uri, username, password));
        }
    }
}
