/*
 * Returns a random element of a list, or default(T) when it is empty; the integer Random.Range
 * excludes its upper bound, so every index 0 to Count-1 can be picked.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions {

	public static T RandomItem<T> (this List<T> list)
	{
		if(list.Count == 0)
		{
			return default(T);
		}
		return list[Random.Range(0, list.Count)];
	}
}
