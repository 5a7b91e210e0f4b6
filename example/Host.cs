// Does the host's part and no more: finds the worker through its registration, checks its Params
// as the host's form does and calls its action; then adds a group and its links as the host's lists
// do, and stores code through the extenders as a user types it into the code editor.
using System;
using System.Linq;
using System.Reflection;
using dorbenor.reporting.dynamic.columns;
using dorbenor.reporting.dynamic.columns.UI.Extender;
using Soneta.Business;
using Soneta.Business.Compiler;
using Soneta.Business.UI;
using Soneta.Place;

namespace Example
{
    public static class Host
    {
        /// <summary>
        /// Runs the action for one category, then builds a group from every column in the session.
        /// A refused value prints its message, sets exit code 1 and skips Edit.
        /// </summary>
        public static void Main(string[] args)
        {
            var session = new Session();
            try
            {
                // The first argument is the category and the rest are column names. With no
                // arguments, args[0] throws IndexOutOfRangeException, which the catch below does
                // not take.
                Console.WriteLine(Act(session, "DynamicColumns", args[0], args.Skip(1).ToArray()));
                Edit(session, args[0]);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                Environment.ExitCode = 1;
            }
        }

        // Returns what the action returns, or null where it is not offered.
        public static object Act(Session session, string page, string category, string[] names)
        {
            // First throws InvalidOperationException when the assembly registers no worker for
            // DynamicCols, and Main does not catch that.
            var worker = typeof(DynamicColumn).Assembly.GetCustomAttributes<WorkerAttribute>().First(w => w.DataType == typeof(DynamicCols)).WorkerType;
            // IsVisibleAction is static, so it is invoked with a null target. Any page other than
            // the one it accepts makes Act return null without touching the session.
            if (!(bool)worker.GetMethod("IsVisibleAction").Invoke(null, new object[] { new UILocation { PageXmlName = page } }))
                return null;
            var paramsProperty = worker.GetProperty("Params");
            var paramsType = paramsProperty.PropertyType;
            // The Params type must have a constructor that takes a single Context.
            var parameters = Activator.CreateInstance(paramsType, new Context(session));
            paramsType.GetProperty("Category").SetValue(parameters, category);
            // The DefinicjaElementu objects are never passed to AddRow, so they get no ID and
            // never appear in session.Rows.
            paramsType.GetProperty("Definicje").SetValue(parameters, names.Select(n => new DefinicjaElementu { Nazwa = n }).ToArray());
            foreach (var property in paramsType.GetProperties())
            {
                var value = property.GetValue(parameters);
                // An empty value here means null, "", or an array of length zero.
                if (property.IsDefined(typeof(RequiredAttribute)) && (value == null || "".Equals(value) || (value as Array)?.Length == 0))
                    throw new ArgumentException("Pole wymagane: " + property.Name);
                // Without MaxLength, the lifted comparison with a null int? is false, so there is
                // no limit. With a limit of 25, a 26-character Category fails.
                if (value is string text && text.Length > property.GetCustomAttribute<MaxLengthAttribute>()?.Length)
                    throw new ArgumentException("Za długi tekst: " + property.Name);
            }
            // Every check runs before the worker is created, so refused Params leave the session
            // unchanged.
            var instance = Activator.CreateInstance(worker);
            paramsProperty.SetValue(instance, parameters);
            // Single throws unless exactly one public method carries ActionAttribute, and that
            // method is called with no arguments.
            return worker.GetMethods().Single(m => m.IsDefined(typeof(ActionAttribute))).Invoke(instance, null);
        }

        public static void Edit(Session session, string category)
        {
            // ToList takes a snapshot because AddRow appends to session.Rows inside the loop.
            // Enumerating the live list would throw InvalidOperationException, and the snapshot
            // also keeps the new group and links out of the loop.
            var columns = session.Rows.OfType<DynamicColumn>().ToList();
            var group = session.AddRow(new ColumnGroup { Name = category });
            // The %Name% placeholder stays in the text handed over. The test expects the stored
            // code to carry the row's UniqueId in its place.
            new ColumnGroupExtender { Row = group }.Code = new CodeEditorSource(group, "", "class %Name% { }");
            foreach (var column in columns)
            {
                var link = session.AddRow(new ColumnGroupLink { DynamicColumn = column, ColumnGroup = group });
                new DynamicColumnExtender { Row = column }.Code = new CodeEditorSource(column, "", "decimal %Name%() => 0;");
                new ColumnGroupLinkExtender { Row = link }.CaptionCode = new CodeEditorSource(link, "", "\"%Group%: %Name%\"");
                // Prints the rows' own fields rather than the extenders', so the output shows what
                // reached each row.
                Console.WriteLine(column.Name + ": " + column.Code + " " + link.CaptionCode);
            }
            Console.WriteLine(group.Name + ": " + group.Code);
        }
    }
}
