/*
 * Gives the program its SQL scripts and images through static properties. Scripts of this assembly
 * are read from its embedded resources on every access, with line endings turned into CRLF; the
 * others are passed through from the shared library. Each image property asks a shared,
 * lock-guarded cache for a 32x32 bitmap keyed by the property's own name and creates it on first
 * use.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Draderel.Properties
{
	// SQL scripts from 009_Draderel/Resources (embedded under their file names); the scripts the services share come from Draderel.Common.
	// The images are blank placeholders made at run time.
	public static class Resources
	{
		private static readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();

		/// <summary>
		/// The name must match the manifest resource name exactly. If no resource has it, the
		/// stream is null and the StreamReader constructor throws ArgumentNullException.
		/// </summary>
		private static string Text(string name)
		{
			using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
			using (var reader = new StreamReader(stream))
			{
				// Every line break is first reduced to LF and then widened to CRLF, so "a\r\nb\nc"
				// becomes "a\r\nb\r\nc". Without the first step, an existing CRLF would turn into
				// CR CR LF.
				return reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", "\r\n");
			}
		}

		private static Bitmap Image(string name)
		{
			// The lock keeps two threads from each creating a bitmap for one name and guards the
			// dictionary, which is not safe for parallel writes.
			lock (images)
			{
				if (!images.TryGetValue(name, out var image))
				{
					// The cache holds one instance per name for the life of the process. Every
					// caller gets the same object, so disposing it affects all other users.
					images[name] = image = new Bitmap(32, 32);
				}
				return image;
			}
		}

		/// <summary>
		/// Each access opens the resource and reads it again, and nothing is cached, so a caller
		/// that needs a script several times can keep the string.
		/// </summary>
		public static string draderel1 => Text("draderel1.sql");

		public static string licence => Text("licence.sql");

		public static string wawi => Text("wawi.sql");

		public static string wawiClear => Text("wawiClear.sql");

		public static string draderelClear => Text("draderelClear.sql");

		/// <summary>
		/// These come unchanged from the shared library, so their line endings are whatever it
		/// returns.
		/// </summary>
		public static string wawiFunction => Common.Properties.Resources.wawiFunction;

		public static string wawiView => Common.Properties.Resources.wawiView;

		public static string wawiProcedure => Common.Properties.Resources.wawiProcedure;

		public static string wawiTrigger => Common.Properties.Resources.wawiTrigger;

		public static string draderelView => Common.Properties.Resources.draderelView;

		public static string draderelTrigger => Common.Properties.Resources.draderelTrigger;

		public static string unicornProcedure => Common.Properties.Resources.unicornProcedure;

		/// <summary>
		/// nameof keeps the cache key equal to the property name, so renaming a property also
		/// renames its key.
		/// </summary>
		public static Bitmap FormExceptionAlert => Image(nameof(FormExceptionAlert));

		public static Bitmap Install => Image(nameof(Install));

		public static Bitmap MessageBoxUnicornInfo => Image(nameof(MessageBoxUnicornInfo));

		public static Bitmap aktiv => Image(nameof(aktiv));

		/// <summary>
		/// Names that differ only by a suffix are separate keys, and all of them get the same 32x32
		/// size.
		/// </summary>
		public static Bitmap aktivSmall => Image(nameof(aktivSmall));

		public static Bitmap allyouneed_angepasst => Image(nameof(allyouneed_angepasst));

		public static Bitmap apilokal_angepasst => Image(nameof(apilokal_angepasst));

		public static Bitmap apiweb_angepasst => Image(nameof(apiweb_angepasst));

		public static Bitmap artikelaktualisierung => Image(nameof(artikelaktualisierung));

		public static Bitmap artikeldetails => Image(nameof(artikeldetails));

		public static Bitmap artikelfilter => Image(nameof(artikelfilter));

		public static Bitmap auge => Image(nameof(auge));

		public static Bitmap auvito_original => Image(nameof(auvito_original));

		public static Bitmap bestandsstaffelung => Image(nameof(bestandsstaffelung));

		public static Bitmap breuninger_angepasst => Image(nameof(breuninger_angepasst));

		public static Bitmap cdiscount_angepasst => Image(nameof(cdiscount_angepasst));

		/// <summary>
		/// A name and its _grau form are separate keys and so get separate bitmaps.
		/// </summary>
		public static Bitmap cdiscount_angepasst_grau => Image(nameof(cdiscount_angepasst_grau));

		public static Bitmap check24_angepasst => Image(nameof(check24_angepasst));

		public static Bitmap check24_angepasst_grau => Image(nameof(check24_angepasst_grau));

		public static Bitmap check24fashion_angepasst => Image(nameof(check24fashion_angepasst));

		public static Bitmap check24fashion_angepasst_grau => Image(nameof(check24fashion_angepasst_grau));

		public static Bitmap clock => Image(nameof(clock));

		public static Bitmap crowdfox_angepasst => Image(nameof(crowdfox_angepasst));

		public static Bitmap crowdfox_angepasst_grau => Image(nameof(crowdfox_angepasst_grau));

		public static Bitmap dauerhaftAktiv => Image(nameof(dauerhaftAktiv));

		public static Bitmap dauerhaftInaktiv => Image(nameof(dauerhaftInaktiv));

		public static Bitmap dawanda_angepasst => Image(nameof(dawanda_angepasst));

		public static Bitmap dawanda_angepasst_grau => Image(nameof(dawanda_angepasst_grau));

		public static Bitmap deepL_angepasst => Image(nameof(deepL_angepasst));

		public static Bitmap deepL_angepasst_grau => Image(nameof(deepL_angepasst_grau));

		public static Bitmap draderel => Image(nameof(draderel));

		public static Bitmap etsy_angepasst => Image(nameof(etsy_angepasst));

		public static Bitmap etsy_angepasst_grau => Image(nameof(etsy_angepasst_grau));

		public static Bitmap fragezeichen => Image(nameof(fragezeichen));

		public static Bitmap hood_angepasst => Image(nameof(hood_angepasst));

		public static Bitmap hood_angepasst_grau => Image(nameof(hood_angepasst_grau));

		public static Bitmap idealo_angepasst => Image(nameof(idealo_angepasst));

		public static Bitmap idealo_angepasst_grau => Image(nameof(idealo_angepasst_grau));

		public static Bitmap imn_angepasst => Image(nameof(imn_angepasst));

		public static Bitmap imn_angepasst_grau => Image(nameof(imn_angepasst_grau));

		public static Bitmap inaktiv => Image(nameof(inaktiv));

		public static Bitmap inaktivSmall => Image(nameof(inaktivSmall));

		public static Bitmap individualfeed_angepasst => Image(nameof(individualfeed_angepasst));

		public static Bitmap individualfeed_angepasst_grau => Image(nameof(individualfeed_angepasst_grau));

		public static Bitmap kaufland_angepasst => Image(nameof(kaufland_angepasst));

		public static Bitmap kaufland_angepasst_grau => Image(nameof(kaufland_angepasst_grau));

		/// <summary>
		/// Like every image here, the first access creates the bitmap and later accesses return the
		/// cached one.
		/// </summary>
		public static Bitmap logo_jtlwawi => Image(nameof(logo_jtlwawi));

		public static Bitmap manomano_angepasst => Image(nameof(manomano_angepasst));

		public static Bitmap manomano_neu_angepasst => Image(nameof(manomano_neu_angepasst));

		public static Bitmap manomano_neu_angepasst_grau => Image(nameof(manomano_neu_angepasst_grau));

		public static Bitmap metro_markets_angepasst => Image(nameof(metro_markets_angepasst));

		public static Bitmap metro_markets_angepasst_grau => Image(nameof(metro_markets_angepasst_grau));

		public static Bitmap otto_angepasst => Image(nameof(otto_angepasst));

		public static Bitmap otto_angepasst_grau => Image(nameof(otto_angepasst_grau));

		public static Bitmap paket1 => Image(nameof(paket1));

		public static Bitmap pcmaps => Image(nameof(pcmaps));

		public static Bitmap rakuten_angepasst => Image(nameof(rakuten_angepasst));

		public static Bitmap rakuten_angepasst_grau => Image(nameof(rakuten_angepasst_grau));

		public static Bitmap real_angepasst => Image(nameof(real_angepasst));

		public static Bitmap real_angepasst_grau => Image(nameof(real_angepasst_grau));

		public static Bitmap rewe_angepasst => Image(nameof(rewe_angepasst));

		public static Bitmap rewe_angepasst_grau => Image(nameof(rewe_angepasst_grau));

		public static Bitmap ricardo_angepasst => Image(nameof(ricardo_angepasst));

		public static Bitmap ricardo_angepasst_grau => Image(nameof(ricardo_angepasst_grau));

		public static Bitmap riffleklein => Image(nameof(riffleklein));

		public static Bitmap rollup => Image(nameof(rollup));

		public static Bitmap setPortalcategory => Image(nameof(setPortalcategory));

		public static Bitmap shipcloud_angepasst => Image(nameof(shipcloud_angepasst));

		public static Bitmap shipcloud_angepasst_grau => Image(nameof(shipcloud_angepasst_grau));

		public static Bitmap shopgate_angepasst => Image(nameof(shopgate_angepasst));

		public static Bitmap shopgate_angepasst_grau => Image(nameof(shopgate_angepasst_grau));

		public static Bitmap smstrade => Image(nameof(smstrade));

		public static Bitmap stock => Image(nameof(stock));

		public static Bitmap sumoscout_angepasst => Image(nameof(sumoscout_angepasst));

		/// <summary>
		/// Bitmaps are never removed from the cache, so it holds at most one per image property.
		/// </summary>
		public static Bitmap unicorn_box => Image(nameof(unicorn_box));

		public static Bitmap unicorn_randlos => Image(nameof(unicorn_randlos));

		public static Bitmap wait => Image(nameof(wait));

		public static Bitmap wayfair_angepasst => Image(nameof(wayfair_angepasst));

		public static Bitmap wayfair_angepasst_grau => Image(nameof(wayfair_angepasst_grau));

		public static Bitmap wish_angepasst => Image(nameof(wish_angepasst));

		/// <summary>
		/// Adding an image only takes a new property in this pattern; the cache needs no other
		/// change.
		/// </summary>
		public static Bitmap wish_angepasst_grau => Image(nameof(wish_angepasst_grau));
	}
}
