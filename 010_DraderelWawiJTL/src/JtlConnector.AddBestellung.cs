/*
 * Imports one marketplace order into the JTL Wawi database and keeps the connector's own order
 * record in a second "unicorn" database. AddBestellung first resolves the shop and its settings.
 * It then maps the order's payment method, and each partial payment, to a Wawi payment-method row,
 * inserting rows that are missing. Next it looks the order up in unicorn and then in Wawi to
 * choose one path: hand a known order to CheckFlags, create a new one via CreateBestellung, delete
 * and recreate a Wawi order that has no positions, or rebuild the unicorn record of a Wawi order
 * that has positions. Many side steps catch their exceptions and log them as warnings so the
 * import can go on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;

using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Workflow;

using Exception = System.Exception;
using File = System.IO.File;

namespace Draderel.Wawi.JTL
{
	public partial class JtlConnector
	{
		/// <summary>
		/// Returns true whenever it finishes, even when the shop id matches nothing. Results of a
		/// creation reach the caller only through onSucces and onError, which are passed to
		/// CreateBestellung. checkAddress is called only on the path that creates an order Wawi has
		/// never seen.
		/// </summary>
		public virtual bool AddBestellung(DatabaseConnector wawi, DatabaseConnector unicorn, Bestellung bestellung, string licence, string haendlerPlz, Land haendlerLand, Sprache sprache, Action<Bestellung> checkAddress
			, Action<Bestellung> onSucces, Action<List<ItemError>> onError)
		{
			var shop = unicorn.Select<UShop>().Where(UShop.Columns.ID, bestellung.Shop.Id).ExecuteFirst();
			var settings = SettingsConnector.LoadSettings(unicorn, shop);

			// If no shop row matched, every step is skipped and the method still returns true.
			if (shop != null)
			{
				#region Check settings

				// Priority orders are lowered to priority 0 when the settings forbid forwarding
				// them, so all later steps see a normal order.
				if (bestellung.Priorität > 0 && !settings.ForwardPriorityOrders)
				{
					bestellung.Priorität = 0;
				}

				#endregion

				#region Check payment method

				var zahlungsArt = new ZahlungsartEinstellung { Zahlungsart = bestellung.Zahlungsart };
				// wawiZahlungsart names the Wawi payment row to look up or create, while
				// wawiZahlungsartLC goes on to CreateBestellung. For example, with
				// settings.Zahlungsart 1 and a payment method different from the marketplace, the
				// first becomes "Marketplace: Name" and the second just "Name".
				string wawiZahlungsart;
				string wawiZahlungsartLC;
				if (!settings.UseZahlungsartFromMarketplace)
				{
					wawiZahlungsart = shop.Marketplace.ToString();
					wawiZahlungsartLC = shop.Marketplace.ToString();
				}
				else
				{
					// A case-insensitive text match means the order was paid through the
					// marketplace itself, so the plain display name is used whatever the
					// Zahlungsart setting is.
					if (bestellung.Zahlungsart.ToString().ToLower().Equals(shop.Marketplace.ToString().ToLower()))
					{
						wawiZahlungsart = zahlungsArt.Name;
						wawiZahlungsartLC = shop.Marketplace.ToString();
					}
					else
					{
						switch (settings.Zahlungsart)
						{
							case 0:
								wawiZahlungsart = zahlungsArt.Name;
								wawiZahlungsartLC = zahlungsArt.Name;
								break;

							case 1:
								wawiZahlungsart = $@"{shop.Marketplace}: {zahlungsArt.Name}";
								if (shop.Marketplace.Equals(bestellung.Zahlungsart))
								{
									wawiZahlungsart = zahlungsArt.Name;
								}

								wawiZahlungsartLC = zahlungsArt.Name;
								break;

							default:
								wawiZahlungsart = shop.Marketplace.ToString();
								wawiZahlungsartLC = shop.Marketplace.ToString();
								break;
						}
					}
				}

				// Older marketplace names are replaced by their current ones. Only wawiZahlungsart
				// is renamed; wawiZahlungsartLC keeps the original text.
				if (wawiZahlungsart.Equals(@"MeinPaket"))
				{
					wawiZahlungsart = @"Allyouneed";
				}

				if (wawiZahlungsart.Equals(@"Tradoria"))
				{
					wawiZahlungsart = @"Rakuten";
				}

				if (wawiZahlungsart.Equals(@"Hitmeister"))
				{
					wawiZahlungsart = @"Real";
				}

				// The direct-debit flag is part of the match. Debit orders need Lastschrift 1;
				// other orders accept 0 or NULL. The "AND (" and ")" fragments group the OR so it
				// cannot bypass the name condition.
				TZahlungsart wawiPayment;
				if (bestellung.ZahlungsartIstLastschrift)
				{
					wawiPayment = wawi.Select<TZahlungsart>().Where(TZahlungsart.Columns.Name, wawiZahlungsart).Where(TZahlungsart.Columns.Lastschrift, "1").ExecuteFirst();
				}
				else
				{
					wawiPayment = wawi.Select<TZahlungsart>().Where(TZahlungsart.Columns.Name, wawiZahlungsart)
						.Where("AND (", TZahlungsart.Columns.Lastschrift, "0").Where("OR",TZahlungsart.Columns.Lastschrift, "IS NULL", string.Empty, ")").ExecuteFirst();
				}

				// A missing row is inserted with priority 1 and dunning switched off, so the same
				// name and debit flag match this row on the next import.
				if (wawiPayment == null)
				{
					wawiPayment = new TZahlungsart
					{
						Name = wawiZahlungsart,
						Lastschrift = Convert.ToByte(bestellung.ZahlungsartIstLastschrift),
						Prioritaet = 1,
						MahnwesenAktiv = 0
					};

					wawi.Insert(wawiPayment);
				}

				try
				{
					// PayPalPlus rows are set to ship before payment. A failure here is only
					// logged, so the import is not blocked.
					if (wawiZahlungsart.Equals(Zahlungsart.PayPalPlus.ToString()))
					{
						wawiPayment.AusliefernVorZahlung = 1;
						wawi.Update(wawiPayment).Execute();
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex, shop);
				}

				try
				{
					// Each partial payment is mapped by the same rules as the order's main method.
					// The result is stored on the payment itself, and a failure only skips that
					// one payment.
					if (bestellung.Zahlungen != null)
					{
						foreach (var zahlung in bestellung.Zahlungen)
						{
							try
							{
								string wawiZahlungsart2;

								var zahlungsArt2 = new ZahlungsartEinstellung { Zahlungsart = zahlung.Zahlungsart };
								if (!settings.UseZahlungsartFromMarketplace)
								{
									wawiZahlungsart2 = shop.Marketplace.ToString();
								}
								else
								{
									if (zahlung.Zahlungsart.ToString().ToLower().Equals(shop.Marketplace.ToString().ToLower()))
									{
										wawiZahlungsart2 = zahlungsArt2.Name;
									}
									else
									{
										switch (settings.Zahlungsart)
										{
											case 0:
												wawiZahlungsart2 = zahlungsArt2.Name;
												break;

											case 1:
												wawiZahlungsart2 = $@"{shop.Marketplace}: {zahlungsArt2.Name}";
												if (shop.Marketplace.Equals(zahlung.Zahlungsart))
												{
													wawiZahlungsart2 = zahlungsArt2.Name;
												}

												break;

											default:
												wawiZahlungsart2 = shop.Marketplace.ToString();
												break;
										}
									}
								}

								if (wawiZahlungsart2.Equals(@"MeinPaket"))
								{
									wawiZahlungsart2 = @"Allyouneed";
								}

								if (wawiZahlungsart2.Equals(@"Tradoria"))
								{
									wawiZahlungsart2 = @"Rakuten";
								}

								if (wawiZahlungsart2.Equals(@"Hitmeister"))
								{
									wawiZahlungsart2 = @"Real";
								}

								// The mapped name is stored before any database access, so the
								// payment keeps it even if the lookup or insert below throws.
								zahlung.WawiZahlungsartName = wawiZahlungsart2;

								TZahlungsart wawiPayment2;
								if (zahlung.ZahlungsartIstLastschrift)
								{
									wawiPayment2 = wawi.Select<TZahlungsart>().Where(TZahlungsart.Columns.Name, wawiZahlungsart2).Where(TZahlungsart.Columns.Lastschrift, "1").ExecuteFirst();
								}
								else
								{
									wawiPayment2 = wawi.Select<TZahlungsart>().Where(TZahlungsart.Columns.Name, wawiZahlungsart2)
										.Where("AND (", TZahlungsart.Columns.Lastschrift, "0").Where("OR", TZahlungsart.Columns.Lastschrift, "IS NULL", string.Empty, ")").ExecuteFirst();
								}

								if (wawiPayment2 == null)
								{
									wawiPayment2 = new TZahlungsart
									{
										Name = wawiZahlungsart2,
										Lastschrift = Convert.ToByte(zahlung.ZahlungsartIstLastschrift),
										Prioritaet = 1,
										MahnwesenAktiv = 0
									};

									wawi.Insert(wawiPayment2);
								}

								try
								{
									if (wawiZahlungsart2.Equals(Zahlungsart.PayPalPlus.ToString()))
									{
										wawiPayment2.AusliefernVorZahlung = 1;
										wawi.Update(wawiPayment2).Execute();
									}
								}
								catch (Exception ex)
								{
									Log.Warning(ex, shop);
								}

								// The row's id is copied only when positive and its name only when
								// non-empty, so unset values never overwrite what the payment
								// already holds.
								if (wawiPayment2 != null)
								{
									if (wawiPayment2.Id > 0)
									{
										zahlung.WawiZahlungsartId = wawiPayment2.Id;
									}

									if (wawiPayment2.Name.HasContent())
									{
										zahlung.WawiZahlungsartName = wawiPayment2.Name;
									}
								}
							}
							catch (Exception ex)
							{
								Log.Warning(ex, shop);
							}
						}
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex, shop);
				}

				#endregion

				#region Check order

				// A unicorn record means the order was imported before, and only its flags are
				// compared.
				var unicornOrder = UBestellung.GetByShopId(unicorn, shop, bestellung);
				if (unicornOrder != null)
				{
					#region Check flags

					Log.ReleaseVerbose(@"Bestellung already exists, {0}", bestellung.ShopId);

					CheckFlags(wawi, unicorn, bestellung, unicornOrder, wawiPayment, licence, haendlerPlz, haendlerLand, shop, settings);

					#endregion
				}
				else
				{
					// The order is not in unicorn, so Wawi decides whether it is new, an empty
					// leftover, or already imported with positions.
					var wawiOrder = TBestellung.GetByShopId(wawi, unicorn, shop, bestellung);
					if (wawiOrder == null)
					{
						#region Prepare

						// A salutation is filled only when it is empty. An unknown gender is
						// guessed from the first name, using an empty string when that is null.
						// Male gives "Herr", female gives "Frau", and anything else leaves it
						// empty.
						if (bestellung.Kunde != null && !TextUtils.HasContent(bestellung.Kunde.Anrede, false))
						{
							if (bestellung.Kunde.Geschlecht == Common.Enums.Geschlecht.unbekannt)
							{
								bestellung.Kunde.Geschlecht = Common.Database.Sex.Sex.GetSex(unicorn, bestellung.Kunde.Vorname ?? string.Empty);
							}

							bestellung.Kunde.Anrede = (bestellung.Kunde.Geschlecht == Common.Enums.Geschlecht.male) ? @"Herr"
									: (bestellung.Kunde.Geschlecht == Common.Enums.Geschlecht.female) ? @"Frau"
									: string.Empty;
						}

						// Only the billing address is guarded by a try; errors for the customer or
						// the delivery address propagate to the caller.
						try
						{
							if (bestellung.Rechnungsanschrift != null && !TextUtils.HasContent(bestellung.Rechnungsanschrift.Anrede, false))
							{
								if (bestellung.Rechnungsanschrift.Geschlecht == Common.Enums.Geschlecht.unbekannt)
								{
									bestellung.Rechnungsanschrift.Geschlecht = Common.Database.Sex.Sex.GetSex(unicorn, bestellung.Rechnungsanschrift.Vorname ?? string.Empty);
								}

								bestellung.Rechnungsanschrift.Anrede = (bestellung.Rechnungsanschrift.Geschlecht == Common.Enums.Geschlecht.male) ? @"Herr"
									: (bestellung.Rechnungsanschrift.Geschlecht == Common.Enums.Geschlecht.female) ? @"Frau"
									: string.Empty;
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex, Shop);
						}

						if (bestellung.Lieferanschrift != null && !TextUtils.HasContent(bestellung.Lieferanschrift.Anrede, false))
						{
							if (bestellung.Lieferanschrift.Geschlecht == Common.Enums.Geschlecht.unbekannt)
							{
								bestellung.Lieferanschrift.Geschlecht = Common.Database.Sex.Sex.GetSex(unicorn, bestellung.Lieferanschrift.Vorname ?? string.Empty);
							}

							bestellung.Lieferanschrift.Anrede = (bestellung.Lieferanschrift.Geschlecht == Common.Enums.Geschlecht.male) ? @"Herr"
								: (bestellung.Lieferanschrift.Geschlecht == Common.Enums.Geschlecht.female) ? @"Frau"
								: string.Empty;
						}

						// Runs after all salutations are set, so the callback sees the completed
						// addresses.
						ExceptionUtils.DoCatched(() => { checkAddress(bestellung); });

						#endregion

						#region Create

						Log.ReleaseVerbose(@"Bestellung is new, {0}", bestellung.ShopId);

						CreateBestellung(wawi, unicorn, bestellung, wawiPayment, licence, haendlerPlz, haendlerLand, shop, wawiZahlungsartLC, settings, sprache, onSucces, onError);

						#endregion
					}
					else
					{
						// The existing Wawi order is linked to the incoming order before either
						// branch below runs.
						bestellung.WawiId = wawiOrder.Id;

						var wawiBestellPositions = wawi.Select<TBestellpos>().Where(TBestellpos.Columns.Bestellung_kBestellung, wawiOrder.Id).Execute();
						// A Wawi order with no positions counts as an incomplete import: it is
						// deleted through the stored procedure and created again. checkAddress is
						// not called on this path.
						if (wawiBestellPositions == null || wawiBestellPositions.Count == 0)
						{
							#region Delete

							Procedures.Wawi.BestellungLoeschen(wawi, wawiOrder.Id);

							Log.ReleaseVerbose(@"Bestellung is new, {0}", bestellung.ShopId);

							CreateBestellung(wawi, unicorn, bestellung, wawiPayment, licence, haendlerPlz, haendlerLand, shop, wawiZahlungsartLC, settings, sprache, onSucces, onError);

							#endregion
						}
						else
						{
							try
							{
								#region Save

								// The Wawi order has positions, so only the unicorn record and its
								// flags are rebuilt and no Wawi data is created.
								Log.ReleaseVerbose(@"Bestellung exists, but was corrupt, {0}", bestellung.ShopId);

								UBestellung.Save(unicorn, Shop, bestellung);

								#region Payment transfer

								// The paid state is transferred only when the settings allow it
								// and the order is paid. The workflow event fires only if the
								// configured workflow assembly file exists.
								if (settings.ZahlungUebernehmen && bestellung.Bezahlt)
								{
									UBestellung.SetPaid(unicorn, Shop, bestellung, true);

									if (settings.UseJTLWorkflow)
									{
										try
										{
											if (File.Exists(settings.JTLWorkflowAssemblyPath))
											{
												var workflow = new JTLWorkflow(wawi, unicorn, Shop, settings);
												workflow.Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragKomplettBezahlt);
											}
										}
										catch (Exception ex)
										{
											Log.Warning(ex, Shop);
										}
									}
								}

								#endregion

								#region Currency

								// The total is divided by the exchange rate. The rate comes from
								// unicorn when it has an entry, otherwise from Wawi's currency
								// table in the old or new schema, depending on the Wawi version
								// compared with MinVersion. For example, 110 at rate 1.1 gives
								// 100; a rate of 0 or below is replaced by 1, so 110 stays 110.
								if (bestellung.Waehrung != Waehrung.Nichts)
								{
									try
									{
										var unicornCurrency = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
										decimal kurs = decimal.One;
										if (Table.TVersion.GetVersion(wawi, shop) < MinVersion)
										{
											kurs = (unicornCurrency != null) ? UKurs.GetKurs(unicorn, bestellung.Waehrung) : Convert.ToDecimal(Table.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
										}
										else
										{
											kurs = (unicornCurrency != null) ? UKurs.GetKurs(unicorn, bestellung.Waehrung) : Convert.ToDecimal(NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
										}

										bestellung.Gesamtkosten = bestellung.Gesamtkosten / ((kurs > decimal.Zero) ? kurs : decimal.One);
									}
									catch (Exception ex)
									{
										Log.Warning(ex.Message, Shop);
									}
								}

								#endregion

								#region Article

								// One try wraps the whole loop, so the first article whose mapping
								// fails stops mapping for the articles after it.
								try
								{
									foreach (var article in bestellung.Artikel)
									{
										TArtikel.LoadMapping(wawi, shop, article, settings, checkHinweis: false);
									}
								}
								catch (Exception ex)
								{
									Log.Warning(ex, Shop);
								}

								#endregion

								#region Statistic

								// The statistic flag is set only when sending reports success, so
								// a failed send leaves it unset.
								if (Common.Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn, shop))
								{
									UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
								}

								#endregion

								#endregion
							}
							catch (Exception ex)
							{
								Log.Warning(ex, Shop);
							}
						}
					}
				}

				#endregion
			}

			return true;
		}
	}
}
