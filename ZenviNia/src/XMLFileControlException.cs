/*
 * Parameterless exception XmlCtrl throws when a stored value fails validation.
 */
using System;

namespace ZenviNia
{
    /// <summary>
    /// XMLファイルの値が不正な場合の例外
    /// </summary>
    public class XMLFileControlException : Exception
    {
        public XMLFileControlException() { }
    }
}
