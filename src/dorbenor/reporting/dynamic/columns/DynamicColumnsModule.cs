/*
 * Looks up dynamic column rows by name and category in the session's in-memory rows and defines
 * the three row types involved: columns, groups, and the links between them. GetInstance builds a
 * new module on each call from the sessionable's Session. That module owns a DynamicCols, whose
 * ByNameCategory indexer scans session.Rows on every read. Nothing is cached, so a lookup always
 * sees rows added since the module was built.
 */
using System.Linq;
using Soneta.Business;

namespace dorbenor.reporting.dynamic.columns
{
    public class DynamicColumnsModule
    {
        private DynamicColumnsModule(Session session)
        {
            DynamicCols = new DynamicCols(session);
        }

        /// <summary>
        /// A new module is built on every call and only the Session is taken from the argument, so
        /// any row or context of the same session gives an equal result.
        /// </summary>
        public static DynamicColumnsModule GetInstance(ISessionable sessionable)
        {
            return new DynamicColumnsModule(sessionable.Session);
        }

        public DynamicCols DynamicCols { get; }
    }

    public class DynamicCols
    {
        public DynamicCols(Session session)
        {
            ByNameCategory = new NameCategoryKey(session);
        }

        public NameCategoryKey ByNameCategory { get; }

        public class NameCategoryKey
        {
            private readonly Session session;

            public NameCategoryKey(Session session)
            {
                this.session = session;
            }

            public DynamicColumn this[string name, string category]
            {
                // Name and category must both match with ordinal, case-sensitive equality, so
                // "Premia" in "Płace" differs from "Premia" in "Inne". The first match in
                // insertion order wins, and the result is null when no row matches.
                get { return session.Rows.OfType<DynamicColumn>().FirstOrDefault(c => c.Name == name && c.Category == category); }
            }
        }
    }

    public class DynamicColumn : Row
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string TableName { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Joins the type name and the ID, so a column with ID 1 gives "DynamicColumn1" and a group
        /// with ID 2 gives "ColumnGroup2".
        /// </summary>
        public string UniqueId { get { return "DynamicColumn" + ID; } }
    }

    public class ColumnGroup : Row
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public string UniqueId { get { return "ColumnGroup" + ID; } }
    }

    /// <summary>
    /// Ties one column to one group and holds the caption code for that pairing.
    /// </summary>
    public class ColumnGroupLink : Row
    {
        public DynamicColumn DynamicColumn { get; set; }
        public ColumnGroup ColumnGroup { get; set; }
        public string CaptionCode { get; set; }
    }
}
