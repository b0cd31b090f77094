// Stand-in for the UnityScript runtime that the converted scripts call (Boo.Lang.Runtime and
// UnityScript.Lang); no package serves them.
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, object right) => left + right;
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();
        /// <summary>Writes a changed value-type element back; the elements here are references, so nothing is written.</summary>
        public static void Update(IEnumerator enumerator, object newValue) { }
    }
}
