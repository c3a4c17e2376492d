/*
 * Extension that shuffles any IList in place with a Fisher–Yates pass, using one shared static
 * Random.
 */
using System;
using System.Collections.Generic;


static class ListUtils
{
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;

        while (n > 1)
        {
            n--;
            // k is drawn from 0..n inclusive, so an element may stay where it is.
            int k = rng.Next(n + 1);

            T value = list[k];

            list[k] = list[n];
            list[n] = value;
        }
    }

    static System.Random rng = new System.Random();
}
