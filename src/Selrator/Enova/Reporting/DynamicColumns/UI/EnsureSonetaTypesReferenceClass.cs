using Soneta.Types;

// Poniższy zapis jest celem zastosowania mechanizmu anty-tree-shaking dla bibliotek Soneta.Xxxx.dll na samej górze modułu.
// Jest wymagany, aby bufor kompilacji prawidłowo odczytywał z tych bibliotek metadane.
// Dzięki temu wywołania metod i konstruktorów z tych bibliotek, których NIE używamy w naszym kodzie, ale będą używane przez mechanizm Enovy (interpreter/generator kodu),
// nie zostaną usunięte przez linker .NET podczas procesu budowania.

namespace Selrator.Enova.Reporting.DynamicColumns.UI
{
    /// <summary>
    /// Referencing a Soneta.Types type keeps that library's metadata from being trimmed at build
    /// time.
    /// </summary>
    public static class EnsureSonetaTypesReferenceClass
    {
        /// <summary>
        /// The field only has to exist; its null value is never read.
        /// </summary>
        private static readonly FromTo ensureSonetaTypesReferenceVariable = null;
    }
}
