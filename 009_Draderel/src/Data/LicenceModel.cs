/*
 * Exposes licence feature flags as bool properties for a licence database login. Each property
 * read opens a new connection through Model.Execute, passes it to the matching Lic check and
 * disposes it, so no result is cached between reads.
 */
using System.Dynamic;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Licence;


namespace Draderel.Data
{
    public class LicenceModel : Model
    {
        public LicenceModel() : base(new LicenceLogin())
        {
        }

        public bool Brandfree { get { return Execute(Lic.IsBrandfree); } }
        public bool Multishop { get { return Execute(Lic.IsMultishop); } }
        public bool Katalogdaten { get { return Execute(Lic.IsKatalogdaten); } }
        public bool DeepL { get { return Execute(Lic.IsDeepL); } }
        public bool Benachrichtigung { get { return Execute(Lic.IsBenachrichtigung); } }
        public bool Preisanpassung { get { return Execute(Lic.IsPreisanpassung); } }
        public bool TextSpinning { get { return Execute(Lic.IsTextSpinning); } }
    }
}
