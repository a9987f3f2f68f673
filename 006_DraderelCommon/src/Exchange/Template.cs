using System;

namespace Draderel.Common.Exchange
{
    /// <summary>
    /// A description template of a shop: its name, the template text (Code) and whether it is the
    /// one in use.
    /// </summary>
    [Serializable]
    public class Template
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public bool Active { get; set; }

        public override string ToString() => Name;
    }
}
