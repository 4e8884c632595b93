using System;

/// <summary>
/// Keeps the shuffle method for word allocation in the world context
/// </summary>
public static class RandomExtensions
{
    /// <summary>
    /// Takes a System.Random with an array as parameter
    /// to shuffled the word container
    /// </summary>
    public static void Shuffle<T>(this System.Random rng, T[] array)
    {
        var n = array.Length;

        while (n > 1)
        {
            // Fisher–Yates: Next(n) uses the value before the decrement, so k ranges over 0..n-1
            // and may equal the slot being filled. Arrays of 0 or 1 items are unchanged.
            int k = rng.Next(n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }
}
