/*
 * Shuffles a copy of a list with a Fisher–Yates pass, leaving the caller's list unchanged.
 */
using System;
using System.Collections.Generic;

namespace Obremex.LuckyDraw.Helper
{
    public class CollectionHelper
    {
        private static System.Random random = new System.Random();

        /// <summary>
        /// 返回打乱顺序的副本
        /// </summary>
        public static List<T> Random<T>(List<T> list)
        {
            List<T> rtn = new List<T>(list);
            for (int i = rtn.Count - 1; i > 0; i--)
            {
                // j lies in 0..i, so an element may stay in place; a single shared Random serves
                // every call.
                int j = random.Next(i + 1);
                T tmp = rtn[i];
                rtn[i] = rtn[j];
                rtn[j] = tmp;
            }
            return rtn;
        }
    }
}
