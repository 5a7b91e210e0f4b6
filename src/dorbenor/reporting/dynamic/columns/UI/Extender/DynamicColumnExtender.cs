/*
 * Shows a DynamicColumn's Code in a code editor and replaces each %Name% with the row's UniqueId,
 * both on read and before storing. The stored code therefore holds the identifier, not the
 * placeholder.
 */
using Soneta.Business;
using Soneta.Business.Compiler;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Business.UI;
using Soneta.Types;

namespace dorbenor.reporting.dynamic.columns.UI.Extender
{
    public class DynamicColumnExtender
    {
        [Context]
        public Context Context { get; set; }

        [Context]
        public DynamicColumn Row { get; set; }

        [ControlEdit(ControlEditKind.CodeEditor)]
        public ICodeEditorSource Code
        {
            get
            {
                return new CodeEditorSource(Row, string.Empty, Tools.ReplaceAll(Row.Code, "%Name%", Row.UniqueId));
            }
            set
            {
                Row.Code = Tools.ReplaceAll(value.Code, "%Name%", Row.UniqueId);
                // Resync follows each store so that the assembly cache sees the new code.
                Row.Session.AssemblyCache.Resync(Row);
            }
        }
    }
}
