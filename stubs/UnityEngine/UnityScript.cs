// Stand-in for UnityScript's runtime library: the array type that the scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array(params object[] items)
		{
			this.items.AddRange(items);
		}

		// A new array of this one's items, then each argument's items.
		public Array Concat(params object[] args)
		{
			var result = new Array(items.ToArray());
			foreach (IEnumerable arg in args)
				foreach (object item in arg) result.items.Add(item);
			return result;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
