/*
 * Shows a ColumnGroupLink's CaptionCode in a code editor, on read and on write. It replaces %Name%
 * with an identifier made from the linked column's name and %Group% with one made from the group's
 * name.
 */
using Soneta.Business;
using Soneta.Business.Compiler;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Business.UI;
using Soneta.Types;

namespace dorbenor.reporting.dynamic.columns.UI.Extender
{
    public class ColumnGroupLinkExtender
    {
        [Context]
        public Context Context { get; set; }

        [Context]
        public ColumnGroupLink Row { get; set; }

        [ControlEdit(ControlEditKind.CodeEditor)]
        public ICodeEditorSource CaptionCode
        {
            get
            {
                return new CodeEditorSource(Row, string.Empty, Tools.ReplaceAll(Tools.ReplaceAll(Row.CaptionCode, "%Name%", CoreTools.MakeIdent(Row.DynamicColumn.Name)), "%Group%", CoreTools.MakeIdent(Row.ColumnGroup.Name)));
            }
            set
            {
                Row.CaptionCode = Tools.ReplaceAll(Tools.ReplaceAll(value.Code, "%Name%", CoreTools.MakeIdent(Row.DynamicColumn.Name)), "%Group%", CoreTools.MakeIdent(Row.ColumnGroup.Name));
                // The assembly cache is resynced for this row after each stored edit.
                Row.Session.AssemblyCache.Resync(Row);
            }
        }
    }
}
