/*
 * Adds GetRandom to List; Random.Range's int maximum is exclusive, so indexes run from 0 to Count
 * - 1, and an empty list throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Runner
{

    public static class ListExtensions
    {
        /// <summary>
        /// 指定された配列からランダムで要素を返す
        /// </summary>
        public static T GetRandom<T>(this List<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }

}
