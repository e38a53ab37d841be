/*
 * Localization contracts and value types: parameter lookup by name, loading typed assets from
 * bundles, translation requests, and enums for flags, spreadsheet update modes and term kinds.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public interface IResourceManager_Bundles
    {
        T LoadFromBundle<T>(string path) where T : UnityEngine.Object;
    }

    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 1,
        AutoTranslated_Touch = 2,
        /// <summary>
        /// 255 sets every bit of the byte, so it includes both the Normal bit and the Touch bit.
        /// </summary>
        AutoTranslated_All = 255,
    }

    /// <summary>
    /// Being a struct, it is copied on assignment, but the copies still share its arrays by
    /// reference.
    /// </summary>
    public struct TranslationRequest
    {
        public string Term;
        public string Text;
        public string LanguageCode;
        public string[] TargetLanguagesCode;
        public string[] Results;
    }

    public enum eLanguageDataFlags
    {
        DISABLED = 1,
    }

    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms,
    }

    public enum eTermType
    {
        Text,
        Font,
        Texture,
        AudioClip,
        GameObject,
        Sprite,
        Material,
        UIAtlas,
        UIFont,
        Object,
    }
}
