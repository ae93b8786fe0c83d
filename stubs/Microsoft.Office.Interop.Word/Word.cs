// Stand-in for Word's interop assembly (Microsoft.Office.Interop.Word), which no package
// registry here serves and which needs Word itself: it only declares the two types that
// Cyclic1DDocument's m_oWord and m_oDoc properties name. The project calls none of their members.
namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
    }

    public interface _Document
    {
    }
}
