/*
 * Static shortcuts to LocalizationManager.GetTermTranslation. The shorter overloads fill in the
 * omitted arguments: RTL fixing comes from LocalizationManager.IsRight2Left, the maximum RTL line
 * length is 0 and ignoreNumbers is false. The nested class exposes a term as a property that looks
 * up its full slash-separated path on each read.
 */
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization 
    {
        public static string Get( string Term ) {return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false);}
        public static string Get( string Term, bool FixForRTL ) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false); }
        public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false); }
        public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers ) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers); }

        //--[ PreGenerated Properties ]------------------------------------------			
        public static class MyCategory_MyNestedCategory
        {
            public static string MyTerm { get { return ScriptLocalization.Get("MyCategory/MyNestedCategory/MyTerm"); } }
        }
    }
}
