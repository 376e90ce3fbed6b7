/*
 * Integer random helpers built on UnityEngine.Random.Range, whose integer form excludes end. Range
 * draws one value that is not in a filter. NonRepetitiveRange draws distinct values by redrawing
 * repeats, and NonRepetitiveArray uses it to pick array elements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomUtil
{
    /// <summary>
    /// start:で始まり、end未満で、且つ、filterに含まれない整数のランダム値を返します。
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="filter"></param>
    /// <returns></returns>
    public static int Range(int start, int end, List<int> filter)
    {

        if (filter == null || filter.Count == 0) {
            return UnityEngine.Random.Range(start, end);
        } else {
            // Counts the free values in the span, to know whether any draw can succeed.
            int i = 0;
            for (int no = start; no < end; no++) {
                if (!filter.Contains(no)) {
                    i++;
                }
            }
            //空きが無い段階 -1
            if (i == 0) {
                // Returns one below the span when no value is free: with start 3, end 5 and filter
                // {3, 4} it returns 2.
                return start - 1;
            } else {
                int result = UnityEngine.Random.Range(start, end);
                // This loop ends because at least one free value exists.
                while (filter.Contains(result)) {
                    result = UnityEngine.Random.Range(start, end);
                }
                return result;
            }
        }
    }

    /// <summary>
    /// 指定された開始番号以上、終了番号未満の範囲から、同じ整数が選ばれない乱数を作ります。
    /// </summary>
    /// <remarks>
    /// ※注意事項
    /// 指定された範囲に収める為に、繰り返し処理を使用しているが、
    /// この処理は、開始と終了の間の数字の数（配列の大きさに相当）を超えない要素数の乱数を作成する場合
    /// “のみ”使用可能である。
    /// </remarks>
    /// <param name="start">閉区間の開始</param>
    /// <param name="end">開区間の終了</param>
    /// <param name="size">獲得する乱数の数</param>
    /// <returns>条件を満たす乱数の配列</returns>
    public static int[] NonRepetitiveRange(int start, int end, int size)
    {
        //配列よりも要素が多い場合は処理要件を満たせない。
        if (size <= 0 || end <= start || size > (end - start))
            return new int[0];

        // Holds used values with an underscore on each side, such as "_3__13_", so a search for
        // "_3_" never matches inside "_13_".
        var ids = "";
        var r = new int[size];

        for (var i = 0; i < size; i++)
        {
            var n = UnityEngine.Random.Range(start, end);
            // This loop ends because size is at most end - start, so an unused value always
            // remains.
            while (ids.IndexOf("_" + n + "_") != -1)
            {
                n = UnityEngine.Random.Range(start, end);
            }

            ids = ids + "_" + n + "_";
            r[i] = n;
        }

        ids = null;

        return r;
    }

    /// <summary>
    /// 配列から同じ要素が選ばれない乱数を作ります。
    /// </summary>
    /// <remarks>
    /// ※注意事項
    /// 指定された範囲に収める為に、繰り返し処理を使用しているが、
    /// この処理は、配列の大きさを超えない要素数の乱数を作成する場合
    /// “のみ”使用可能である。
    /// </remarks>
    /// <param name="array">乱数の元になる配列</param>
    /// <param name="size">獲得する乱数の数</param>
    /// <returns>条件を満たす乱数の配列</returns>
    public static int[] NonRepetitiveArray(int[] array, int size)
    {
        //配列よりも要素が多い場合は処理要件を満たせない。
        if (size <= 0 || size > array.Length)
            return new int[0];

        // Draws distinct indices, not distinct values; an array with repeated entries can still
        // return repeats.
        var rand = NonRepetitiveRange(0, array.Length, size);
        var r = new int[size];

        for (var i = 0; i < size; i++)
        {
            r[i] = array[rand[i]];
        }

        return r;
    }
}
