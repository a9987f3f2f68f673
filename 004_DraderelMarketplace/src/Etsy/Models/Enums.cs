/*
 * Enumerations for the model types in this namespace: units, language, occasions, recipients,
 * sorting, state and production details. Only language and when_made carry StringEnumConverter, so
 * Json.NET reads and writes those two by name, using any EnumMember value in place of the name.
 * The other enums have no converter attribute of their own. Description attributes hold German
 * display labels from System.ComponentModel and do not change the JSON form.
 */
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// The @ prefix lets the C# keyword in be a member name; the member's name is still "in", so
    /// converting it by name yields "in".
    /// </summary>
    public enum item_dimension_unit
    {
        @in,
        ft,
        mm,
        cm,
        m
    }

    public enum item_weight_units
    {
        oz,
        lb,
        g,
        kg
    }

    /// <summary>
    /// With StringEnumConverter, en is written as "MACHINE_en" and en_Us as "en-US" because of
    /// their EnumMember values, while every other member uses its plain name, e.g. de as "de".
    /// Reading works in reverse, so an incoming "en-US" maps to en_Us.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum language
    {
        de,
        [EnumMember(Value = "MACHINE_en")]
        en,
        [EnumMember(Value = "en-US")]
        en_Us,
        es,
        fr,
        it,
        ja,
        nl,
        pl,
        pt,
        ru,
        none
    }

    /// <summary>
    /// The last member, none, has no Description, so a Description lookup on it finds no label.
    /// </summary>
    public enum occasion
    {

        [Description("Jubiläum")]
        jubilum,

        [Description("Taufe")]
        taufe,

        [Description("Bar oder Bat Mizwa")]
        bar_oder_bat_mizwa,

        [Description("Geburtstag")]
        geburtstag,

        [Description("Kanada Tag")]
        canada_day,

        [Description("Chinesisches Neujahr")]
        chinesisches_neujahr,

        [Description("Cinco de Mayo")]
        cinco_de_mayo,

        [Description("Konfirmation")]
        konfirmation,

        [Description("Weihnachten")]
        weihnachten,

        [Description("Tag der Toten")]
        day_of_the_dead,

        [Description("Ostern")]
        ostern,

        [Description("Vereidigung")]
        eid,

        [Description("Verlobung")]
        verlobung,

        [Description("Vatertag")]
        vatertag,

        [Description("Gute Besserung")]
        gute_besserung,

        [Description("Abschluss")]
        abschluss,

        [Description("Halloween")]
        halloween,

        [Description("Hanukkah")]
        hanukkah,

        [Description("Hauseinweihung")]
        hauseinweihung,

        [Description("Kwanzaa")]
        kwanzaa,

        [Description("Prom")]
        prom,

        [Description("Independence Day")]
        der_4_juli,

        [Description("Muttertag")]
        muttertag,

        [Description("1. Geburtstag")]
        neugeborenes,

        [Description("Neujahr")]
        neujahr,

        [Description("Quinceanera")]
        quinceanera,

        [Description("Ruhestand")]
        ruhestand,

        [Description("St. Patricks Day")]
        st_patricks_day,

        [Description("Sweet 16")]
        sweet_16,

        [Description("Anteilnahme")]
        anteilnahme,

        [Description("Erntedank")]
        thanksgiving,

        [Description("Valentinstag")]
        valentinstag,

        [Description("Hochzeit")]
        hochzeit,

        none,
    }

    /// <summary>
    /// men and mnner share the label "Männer", and women and frauen share "Frauen", so mapping a
    /// label back to a member is not one-to-one and returns whichever match is found first.
    /// </summary>
    public enum recipient
    {
        [Description("Männer")]
        men,

        [Description("Männer")]
        mnner,

        [Description("Frauen")]
        women,

        [Description("Frauen")]
        frauen,

        [Description("Unisex Erwachsene")]
        unisex_erwachsene,

        [Description("Teenager Jungen")]
        teenager__jungen,

        [Description("Teenager Mädchen")]
        teenager__mdchen,

        [Description("Jugendliche")]
        jugendliche,

        [Description("Jungs")]
        jungs,

        [Description("Mädchen")]
        mdchen,

        [Description("Kinder")]
        kinder,

        [Description("Babys Jungen")]
        babys__jungen,

        [Description("Babys Mädchen")]
        babys__mdchen,

        [Description("Babys")]
        babys,

        [Description("Vögel")]
        vgel,

        [Description("Katzen")]
        katzen,

        [Description("Hunde")]
        hunde,

        [Description("Haustiere")]
        haustiere,

        [Description("Nicht spezifiziert")]
        not_specified,
    }

    public enum sort_on
    {
        created,
        price,
        score
    }


    public enum sort_order
    {
        up,
        down
    }

    public enum state
    {
        active,
        removed,
        sold_out,
        expired,
        [Obsolete("Deprecated: Please ignore.")]
        alchemy,
        inactive,
        draft,
        [Obsolete("Deprecated: Please ignore.")]
        create,
        @private,
        unavailable
    }


    /// <summary>
    /// C# identifiers cannot begin with a digit, so members carry a leading underscore and the
    /// EnumMember value supplies the string on the wire: _2010_2019 is written as "2010_2019" and
    /// _made_to_order as "made_to_order". Without an EnumMember, the converter would emit the
    /// underscored name instead.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum when_made
    {

        [EnumMemberAttribute(Value = "made_to_order")]
        [Description("Produktion auf Bestellung")]
        _made_to_order,

        [EnumMemberAttribute(Value = "2010_2019")]
        [Description("2010 - 2019")]
        _2010_2019,

        [EnumMemberAttribute(Value = "2000_2009")]
        [Description("2000 - 2009")]
        _2000_2009,

        [EnumMemberAttribute(Value = "before_2000")]
        [Description("vor 2000")]
        _before_2000,

        [EnumMemberAttribute(Value = "1990s")]
        [Description("1990er")]
        _1990s,

        [EnumMemberAttribute(Value = "1980s")]
        [Description("1980er")]
        _1980s,

        [EnumMemberAttribute(Value = "1970s")]
        [Description("1970er")]
        _1970s,

        [EnumMemberAttribute(Value = "1960s")]
        [Description("1960er")]
        _1960s,

        [EnumMemberAttribute(Value = "1950s")]
        [Description("1950er")]
        _1950s,

        [EnumMemberAttribute(Value = "1940s")]
        [Description("1940er")]
        _1940s,

        [EnumMemberAttribute(Value = "1930s")]
        [Description("1930er")]
        _1930s,

        [EnumMemberAttribute(Value = "1920s")]
        [Description("1920er")]
        _1920s,

        [EnumMemberAttribute(Value = "1910s")]
        [Description("1910er")]
        _1910s,

        [EnumMemberAttribute(Value = "1900s")]
        [Description("19. Jahrhundert")]
        _1900s,

        [EnumMemberAttribute(Value = "1800s")]
        [Description("18. Jahrhundert")]
        _1800s,

        [EnumMemberAttribute(Value = "1700s")]
        [Description("17. Jahrhundert")]
        _1700s,

        [EnumMemberAttribute(Value = "before_1700")]
        [Description("vor 1700")]
        _before_1700,

    }


    /// <summary>
    /// Has no converter attribute, so the German Description labels are the only strings attached;
    /// converting by name would give i_did, collective or someone_else.
    /// </summary>
    public enum who_made
    {
        [Description("Ich war es")]
        i_did,

        [Description("Ein Mitglied meines Shops")]
        collective,

        [Description("Eine andere Firma oder Person")]
        someone_else
    }


}
