/*
 * Adds a toolbar action, registered as a worker on DynamicCols, that creates one DynamicColumn for
 * each selected element definition in the chosen category, skips names already present there, and
 * reports how many it added. The action is shown only on the DynamicColumns page.
 */
using System;
using Soneta.Business;
using Soneta.Business.App;
using Soneta.Business.UI;
using Soneta.Place;
using Soneta.Tools;
using Soneta.Types;

[assembly: Worker(typeof(dorbenor.reporting.dynamic.columns.UI.DynamicColumnsWorker), typeof(dorbenor.reporting.dynamic.columns.DynamicCols))]

namespace dorbenor.reporting.dynamic.columns.UI
{
    class DynamicColumnsWorker
    {
        [Context]
        public QueryDefinicjeElementowParams Params { get; set; }

        [Action("Dodaj z elementów...",
                Target = ActionTarget.ToolbarWithText,
                Icon = ActionIcon.Command)]
        public object Action()
        {
            var module = DynamicColumnsModule.GetInstance(this.Params);
            var added = 0;
            foreach (var definicja in this.Params.Definicje)
            {
                // A definition whose name already has a column in this category is skipped and not
                // counted.
                if (module.DynamicCols.ByNameCategory[definicja.Nazwa, Params.Category] == null)
                {
                    // Each column gets its own transaction, which is committed before the next
                    // definition is checked.
                    using (ITransaction t = Params.Session.Logout(true))
                    {
                        var column = Params.Session.AddRow<DynamicColumn>(new DynamicColumn());
                        column.Name = definicja.Nazwa;
                        column.Category = Params.Category;
                        // TableName is set to the row type name of the WypElement table, which
                        // ties every new column to that table.
                        column.TableName = ApplicationInfo.GetTableInfo(typeof(WypElement), false).RowType.Name;

                        t.CommitUI();
                    }
                    ++added;
                }
            }
            return "Dodano elementów: " + added.ToString();
        }

        public static bool IsVisibleAction(UILocation location)
        {
            return location.PageXmlName == "DynamicColumns";
        }

        public class QueryDefinicjeElementowParams : ContextBase
        {
            public QueryDefinicjeElementowParams(Context context) : base(context)
            {

            }

            [Required]
            [MaxLength(25)]
            [Caption("Kategoria")]
            public string Category { get; set; }

            [Required]
            public DefinicjaElementu[] Definicje { get; set; }
        }
    }
}
