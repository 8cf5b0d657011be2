// Stand-in for the NGUI user-interface kit: its growable list, with a public `size` and a stable sort.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
	T[] buffer = new T[8];
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length) Array.Resize(ref buffer, buffer.Length * 2);
		buffer[size++] = item;
	}

	public void Clear()
	{
		Array.Clear(buffer, 0, size);
		size = 0;
	}

	public bool Remove(T item)
	{
		EqualityComparer<T> comp = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i)
		{
			if (comp.Equals(buffer[i], item))
			{
				--size;
				Array.Copy(buffer, i + 1, buffer, i, size - i);
				buffer[size] = default(T);
				return true;
			}
		}
		return false;
	}

	// Insertion sort: items that compare equal keep their order.
	public void Sort(Comparison<T> comparer)
	{
		for (int i = 1; i < size; ++i)
		{
			T item = buffer[i];
			int j = i - 1;
			while (j >= 0 && comparer(buffer[j], item) > 0)
			{
				buffer[j + 1] = buffer[j];
				--j;
			}
			buffer[j + 1] = item;
		}
	}
}
