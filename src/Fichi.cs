/*
 * Extension that shuffles a list in place by swapping from the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Fichi {

    public static void Shuffle<T>(this IList<T> list) {
        System.Random rng = new System.Random();

        int n = list.Count;
        while(n > 1) {
            n--;
            // k ranges over 0..n, so an element may stay; three items take two swaps.
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }


    }
}
