/*
 * Array helpers that pick random elements with UnityEngine.Random, check membership with a linear
 * scan that skips null slots, and list a Transform's direct children. Both RandomArray overloads
 * draw each slot with RandomItem and use Contains on the partly filled result to reject repeats.
 */
using System;
using UnityEngine;

public static class ArrayExtensions {

	public static T RandomItem<T> (this T[] array)
	{
		// Range with int arguments excludes the upper bound, so indexes run from 0 to Length-1; an
		// empty array has no valid index.
		return array[UnityEngine.Random.Range(0,array.Length)];
	}

	public static T[] RandomArray<T> (this T[] array, int count)
	{
		T[] tempArray = new T[count];
		
		for(int i = 0; i < count; i++)
		{

			// Distinct picks are attempted only when fewer items are asked for than the array
			// holds; for example, asking for 5 from a 3-element array allows repeats.
			if(count < array.Length)
			{
				T tempObject = array.RandomItem();
				
				while(tempArray.Contains(tempObject))
				{
					tempObject = array.RandomItem();
				}
				
				tempArray[i] = tempObject;
			}
			else
			{
				tempArray[i] = array.RandomItem();
			}
		}
		
		return tempArray;
	}

	public static T[] RandomArray<T> (this T[] array, int count, bool canRepeat)
	{
		T[] tempArray = new T[count];
		
		for(int i = 0; i < count; i++)
		{

			if(count < array.Length)
			{
				T tempObject = array.RandomItem();
				
				// With canRepeat set to true the redraw loop is skipped, so this overload may
				// return duplicates even when count is below Length.
				if(!canRepeat)
				{
					while(tempArray.Contains(tempObject))
					{
						tempObject = array.RandomItem();
					}
				}
				
				tempArray[i] = tempObject;
			}
			else
			{
				tempArray[i] = array.RandomItem();
			}
		}

		return tempArray;
	}

	public static bool Contains<T> (this T[] array, T obj)
	{
		for(int i = 0; i < array.Length; i++)
		{

			// Null slots are skipped before Equals is called, which includes the unfilled
			// reference-type slots of a result array.
			if(array[i] != null && array[i].Equals(obj))
			{
				return true;
			}
		}

		return false;
	}
	
	public static Transform[] Childs(this Transform transform)
	{
		// Children come back in GetChild sibling order; a transform with no children gives an
		// empty array.
		var array = new Transform[transform.childCount];
		
		for(int i = 0; i < transform.childCount; i++)
		{
			array[i] = transform.GetChild(i);
		}
		
		return array;
	}

}
