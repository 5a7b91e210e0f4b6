// A plain stand-in for the host's libraries (Soneta.*), which no registry serves: only the members
// that the add-on calls. Session keeps its rows in memory where the host keeps them in its database.
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business.Compiler;

namespace Soneta.Business
{
    public interface ISessionable
    {
        Session Session { get; }
    }

    public interface ITransaction : IDisposable
    {
        void CommitUI();
    }

    public class Session
    {
        public List<Row> Rows { get; } = new List<Row>();
        public AssemblyCache AssemblyCache { get; } = new AssemblyCache();

        public T AddRow<T>(T row) where T : Row
        {
            row.Session = this;
            row.ID = Rows.Count + 1;
            Rows.Add(row);
            return row;
        }

        public ITransaction Logout(bool editMode)
        {
            return new Transaction();
        }

        class Transaction : ITransaction
        {
            /// <summary>
            /// Both methods are empty here, so rows added through AddRow stay in Rows whether or
            /// not CommitUI runs. In the host, CommitUI saves the transaction's changes, and
            /// disposing the transaction without it drops them.
            /// </summary>
            public void CommitUI() { }
            public void Dispose() { }
        }
    }

    public abstract class Row : ISessionable
    {
        public int ID { get; internal set; }
        public Session Session { get; internal set; }
    }

    public class Context : ISessionable
    {
        public Context(Session session) { Session = session; }
        public Session Session { get; }
    }

    public class ContextBase : ISessionable
    {
        public ContextBase(Context context) { Session = context.Session; }
        public Session Session { get; }
    }

    public class ContextAttribute : Attribute { }
    public class RequiredAttribute : Attribute { }

    public class MaxLengthAttribute : Attribute
    {
        public MaxLengthAttribute(int length) { Length = length; }
        public int Length { get; }
    }

    public enum ActionTarget { ToolbarWithText }
    public enum ActionIcon { Command }

    public class ActionAttribute : Attribute
    {
        public ActionAttribute(string caption) { }
        public ActionTarget Target { get; set; }
        public ActionIcon Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class WorkerAttribute : Attribute
    {
        public WorkerAttribute(Type workerType, Type dataType) { WorkerType = workerType; DataType = dataType; }
        public Type WorkerType { get; }
        public Type DataType { get; }
    }
}

namespace Soneta.Business.App
{
    public class TableInfo
    {
        public Type RowType { get; set; }
    }

    public static class ApplicationInfo
    {
        public static TableInfo GetTableInfo(Type rowType, bool required)
        {
            return new TableInfo { RowType = rowType };
        }
    }
}

namespace Soneta.Business.UI
{
    public class UILocation
    {
        public string PageXmlName { get; set; }
    }

    public enum ControlEditKind { CodeEditor }

    public class ControlEditAttribute : Attribute
    {
        public ControlEditAttribute(ControlEditKind kind) { }
    }
}

namespace Soneta.Business.Compiler
{
    public interface ICodeEditorSource
    {
        string Code { get; }
    }

    public class CodeEditorSource : ICodeEditorSource
    {
        public CodeEditorSource(Row row, string name, string code) { Code = code; }
        public string Code { get; }
    }

    public class AssemblyCache
    {
        // The host recompiles the row's code here; the stand-in has nothing to do.
        public void Resync(Row row) { }
    }
}

namespace Soneta.Core
{
    public static class CoreTools
    {
        public static string MakeIdent(string name)
        {
            var ident = new string(name.Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray());
            return char.IsDigit(ident.FirstOrDefault()) ? "_" + ident : ident;
        }
    }
}

namespace Soneta.Tools
{
    public static class Tools
    {
        public static string ReplaceAll(string text, string oldValue, string newValue)
        {
            return text?.Replace(oldValue, newValue);
        }
    }
}

namespace Soneta.Types
{
    public class CaptionAttribute : Attribute
    {
        public CaptionAttribute(string text) { }
    }

    public class FromTo { }
}

namespace Soneta.Place
{
    public class WypElement : Soneta.Business.Row { }

    public class DefinicjaElementu : Soneta.Business.Row
    {
        public string Nazwa { get; set; }
    }
}
