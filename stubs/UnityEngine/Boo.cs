// Stand-in for the Boo and UnityScript runtimes that Unity ships (Boo.Lang.dll, UnityScript.Lang.dll):
// the helpers that scripts converted from UnityScript call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static object Coerce(object value, Type toType) => toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();
		// Writes a changed value-type element back into its collection; Transforms are references.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
