/*
 * Wraps a list in a serialized field so that JsonUtility, which cannot take a bare list, can
 * write and read it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Serialization<T>
{
	[SerializeField]
	List<T> target;

	public Serialization(List<T> target)
	{
		this.target = target;
	}

	public List<T> ToList()
	{
		return target;
	}
}
