/*
 * Reads files embedded in this assembly on demand: each property read opens the manifest resource
 * again and returns a new string or Bitmap, with nothing cached. Text turns every line ending into
 * CRLF, and Image decodes a PNG into a copy that no longer depends on the resource stream.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Draderel.Common.Properties
{
    /// <summary>
    /// The files in 006_DraderelCommon/Resources, embedded under their file names: SQL scripts, the
    /// first-name lists (one name per line, CRLF) and the carrier logos.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The name must equal the manifest resource name exactly; a missing resource gives a null
        /// stream, and the StreamReader constructor then throws ArgumentNullException.
        /// </summary>
        private static string Text(string name)
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                // Collapsing CRLF to LF first keeps existing CRLF pairs from becoming CR CR LF in
                // the second replacement.
                return reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
        }

        /// <summary>
        /// The ".png" suffix is added here, so the properties pass the bare name.
        /// </summary>
        private static Bitmap Image(string name)
        {
            // A copy, because a Bitmap reads from its stream for as long as it lives.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name + ".png"))
            using (var image = System.Drawing.Image.FromStream(stream))
            {
                // The caller owns the returned Bitmap, and each property read creates another one.
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// SQL script texts; each access reads the resource again.
        /// </summary>
        public static string unicornProcedure => Text("unicornProcedure.sql");

        public static string draderelTrigger => Text("draderelTrigger.sql");

        public static string draderelView => Text("draderelView.sql");

        public static string wawiFunction => Text("wawiFunction.sql");

        public static string wawiProcedure => Text("wawiProcedure.sql");

        public static string wawiTrigger => Text("wawiTrigger.sql");

        public static string wawiView => Text("wawiView.sql");

        public static string male => Text("male.txt");

        public static string female => Text("female.txt");

        public static string neutral => Text("neutral.txt");

        public static Bitmap deutschePost => Image("deutschePost");

        public static Bitmap dhl => Image("dhl");

        public static Bitmap dpd => Image("dpd");

        public static Bitmap fedEx => Image("fedEx");

        public static Bitmap gls => Image("gls");

        public static Bitmap hermes => Image("hermes");

        public static Bitmap iloxx => Image("iloxx");

        public static Bitmap liefery => Image("liefery");

        public static Bitmap oesterreichischePost => Image("oesterreichischePost");

        public static Bitmap parcelOne => Image("parcelOne");

        public static Bitmap schweizerPost => Image("schweizerPost");

        public static Bitmap tnt => Image("tnt");

        public static Bitmap transOFlex => Image("transOFlex");

        public static Bitmap ups => Image("ups");

        public static Bitmap paket1 => Image("paket1");
    }
}
