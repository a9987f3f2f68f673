/*
 * Holds filter settings for display, each class rendering its text through ToString: FormFilter
 * names its type, FormFilterHinzu wraps a FormFilter and names it from a second table, and
 * FormFilterAction shows activate or deactivate text.
 */
using Draderel.Common.Exchange;
using Draderel.Data;

namespace Draderel.Forms
{
    public class FormFilter
    {
        public Filter DbFilter;

        public override string ToString()
        {
            return FormArticleFilter.filterNames[this.Typ];
        }

        public long Id;
        public FilterTyp Typ;
        public int Position;
        public bool Active;
        public object Action;
        public object Option1;
        public object Option2;
        public bool Changed;
    }

    public class FormFilterHinzu
    {
        public FormFilter formFilter;
        
        public override string ToString()
        {
            // formFilter must be assigned first, or this throws NullReferenceException.
            return FormArticleFilter.filterNamesHinzu[this.formFilter.Typ];
        }
    }

    public class FormFilterAction
    {
        public bool aktivieren;

        public override string ToString()
        {
            // True selects the activate text, false the deactivate text.
            if (aktivieren)
                return LanguageModel.GetText("txtAktivieren", null);

            return LanguageModel.GetText("txtDeaktivieren", null);
        }
    }
}
