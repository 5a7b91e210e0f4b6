/*
 * Shows a ColumnGroup's Code in a code editor and replaces every %Name% with the row's UniqueId,
 * both when reading and before storing.
 */
using Soneta.Business;
using Soneta.Business.Compiler;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Business.UI;
using Soneta.Types;

namespace dorbenor.reporting.dynamic.columns.UI.Extender
{
    public class ColumnGroupExtender
    {
        [Context]
        public Context Context { get; set; }

        [Context]
        public ColumnGroup Row { get; set; }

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
                // Resync is called after every store so that the session's assembly cache picks up
                // the changed code.
                Row.Session.AssemblyCache.Resync(Row);
            }
        }
    }
}
