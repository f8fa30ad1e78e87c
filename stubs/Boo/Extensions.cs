// Stand-in for UnityScript.Lang.Extensions: UnityScript's `length` of an array.
using System;

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array a) => a.Length;
    }
}
