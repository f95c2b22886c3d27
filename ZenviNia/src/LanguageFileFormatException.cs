/*
 * Exception for a language file whose format is invalid, with an optional message.
 */
using System;

namespace ZenviNia
{
    /// <summary>
    /// 言語ファイルの書式が不正な場合の例外
    /// </summary>
    public class LanguageFileFormatException : Exception
    {
        public LanguageFileFormatException() { }

        public LanguageFileFormatException(string message) : base(message) { }
    }
}
