/*
 * Holds two global note texts, order-split rules, payment and shipping notes, relist, price and
 * format switches, and an article duration. Every setter checks IsAllowed() and returns without
 * writing when it is false. The getters pass fallbacks, which apply only while a key is unset.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
  public class RicardoShopSettings : ShopSettings
  {
    public string RicardoGlobalDeliveryNotes
    {
      // The two note strings and VersandGemaessBeschreibung are read without a fallback. An unset
      // key therefore yields whatever GetSetting returns for a missing value.
      get { return GetSetting("RicardoGlobalDeliveryNotes"); }
      set
      {
        if (!IsAllowed())
          return;
        SetSetting("RicardoGlobalDeliveryNotes", value); }
    }
    public string RicardoGlobalWarrantyNotes
    {
      get { return GetSetting("RicardoGlobalWarrantyNotes"); }
      set
      {
        if (!IsAllowed())
          return;
        SetSetting("RicardoGlobalWarrantyNotes", value); }
    }

    public Boolean OnlyArticleWithoutStockPolicy
    {
      get { return GetBoolSetting("OnlyArticleWithoutStockPolicy", false); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("OnlyArticleWithoutStockPolicy", value); }
    }

    /// <summary>
    /// Splitting is on by default, and the two limits below read 62.5 and 4 while unset.
    /// </summary>
    public Boolean RicardoOrderSplit
    {
      get { return GetBoolSetting("RicardoOrderSplit", true); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("RicardoOrderSplit", value); }
    }
    /// <summary>
    /// Read as a double; the 62.5 fallback is used only when no value has been stored.
    /// </summary>
    public double RicardoSplitValueLimit
    {
      get { return GetDoubleSetting("RicardoSplitValueLimit", 62.5); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("RicardoSplitValueLimit", value); }
    }
    public Int64 RicardoSplitAmountLimit
    {
      get { return GetIntSetting("RicardoSplitAmountLimit", 4); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("RicardoSplitAmountLimit", value); }
    }
    public bool HinweisZahlungInEuro
    {
      get
      {
        return GetBoolSetting("HinweisZahlungInEuro", false);
      }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("HinweisZahlungInEuro", value);
      }
    }

    public string VersandGemaessBeschreibung
    {
      get
      {
        return GetSetting("VersandGemaessBeschreibung");
      }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("VersandGemaessBeschreibung", value);
      }
    }

    /// <summary>
    /// AllowRelistOnFailure, ConsiderPriceHysteria and UseJson all read true while unset, so they
    /// are on without anything being saved.
    /// </summary>
    public Boolean AllowRelistOnFailure
    {
      get { return GetBoolSetting("AllowRelistOnFailure", true); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("AllowRelistOnFailure", value); }
    }

    public Boolean ConsiderPriceHysteria
    {
      get { return GetBoolSetting("ConsiderPriceHysteria", true); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("ConsiderPriceHysteria", value); }
    }

    public Boolean UseJson
    {
      get { return GetBoolSetting("UseJson", true); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("UseJson", value); }
    }

    /// <summary>
    /// Falls back to 14400 while unset and is read as an Int64 through GetIntSetting.
    /// </summary>
    public Int64 ArticleDuration
    {
      get { return GetIntSetting("ArticleDuration", 14400); }
      set {
        if (!IsAllowed())
          return;

        SetSetting("ArticleDuration", value); }
    }

  }
}
