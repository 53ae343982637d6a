/*
 * Picks a key at random with probability proportional to its integer weight. From infers the type
 * argument. TakeOne sorts the pairs by ascending weight, sums the weights, draws a number below
 * the sum and walks the list, subtracting each weight until the draw falls inside one. The
 * System.Random instance is static and shared by every instance.
 */
using System;
using System.Collections.Generic;

public static class WeightedRandomizer
{
    public static WeightedRandomizer<R> From<R>(Dictionary<R, int> spawnRate)
    {
        return new WeightedRandomizer<R>(spawnRate);
    }
}

public class WeightedRandomizer<T>
{
	private Dictionary<T, int> _weights;

	public WeightedRandomizer(Dictionary<T, int> weights)
	{
		// Stores the caller's dictionary by reference, so later edits to it change future draws.
		_weights = weights;
	}
	 static System.Random _random = new System.Random();
	public T TakeOne()
	{
		var sortedWeights = Sort(_weights);    

	
		int sum = 0;
		foreach (var weight in _weights)
		{
			sum += weight.Value;
		}       
	
		// Example: with A=1 and B=3 the sum is 4; a draw of 0 picks A, and draws 1 to 3 reduce to
		// 0 to 2 and pick B.
		int rnd =  _random.Next(0, sum );
	
		// Fallback to the heaviest entry when no entry captures the draw, such as when every
		// weight is 0.
		T result = sortedWeights[sortedWeights.Count - 1].Key;
		foreach (var item in sortedWeights)
		{
			if (rnd < item.Value)
			{
				result = item.Key;
				break;
			}
			rnd -= item.Value;
		}    
	
		return result;
	}
	
	List<KeyValuePair<T, int>> Sort(Dictionary<T, int> weights)
	{
		var list = new List<KeyValuePair<T, int>>(weights);
	
		list.Sort(delegate(KeyValuePair<T, int> firstPair, KeyValuePair<T, int> nextPair)
		{
			return firstPair.Value.CompareTo(nextPair.Value);
		}
		);
	
		return list;
	}
}
