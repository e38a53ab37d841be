// Stand-in for the ArabicSupport plug-in, which reshapes Arabic text for display. No text of the
// game is Arabic and nothing is called: the namespace holds the plug-in's entry class only.
namespace ArabicSupport
{
    public static class ArabicFixer { }
}
