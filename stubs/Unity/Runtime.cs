// Stand-in for the script runtime that two game files were converted with (Boo.Lang, UnityScript.Lang):
// Hash, Array, parseInt and the enumerator helper, only as the game calls them.
using System.Collections;
using System.Linq;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace UnityScript.Lang
{
	public class Array : ArrayList { }

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}

	public static class UnityRuntimeServices
	{
		/// <summary>Given null (or anything that cannot be walked) it yields nothing.</summary>
		public static IEnumerator GetEnumerator(object obj) => obj is IEnumerable e ? e.GetEnumerator() : Enumerable.Empty<object>().GetEnumerator();
	}
}
