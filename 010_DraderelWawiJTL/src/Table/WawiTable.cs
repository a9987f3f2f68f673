using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Base of the tables and views of the old Wawi schema; their keys come from the database itself.
    /// </summary>
    [System.Serializable]
    public abstract class WawiTable : TableObject
    {
        protected WawiTable(System.Type enumType) : base(enumType)
        {
        }
    }
}
