/*
 * Carries one winner row between the Goal table and the display. from_number fills it from a
 * Number, and get_list_status wraps a single status into the list the BLL status queries expect.
 */
using System;
using System.Collections.Generic;
using Obremex.LuckyDraw.Enumeration;

namespace Obremex.LuckyDraw.Model
{
    /// <summary>
    /// One row of the Goal table: a winner, or a pre-drawn winner while Status is Prepare.
    /// </summary>
    public class Goal
    {
        public static string TableName = "Goal";
        public int Id;
        public int NumberId;
        public string ShowNumber;
        public int Index;
        public int BatchId;
        public string LuckyItemNumber;
        public DateTime Time;
        public GoalStatus Status;

        /// <summary>
        /// 中奖人的Col1..Col10,用于显示扩展列
        /// </summary>
        public string[] Cols = new string[10];

        public void from_number(Number number)
        {
            NumberId = number.Id;
            ShowNumber = number.KeyValue;
            // Replaces Cols with a new array in Col1..Col10 order, matching what Hash2Model reads
            // back from the table.
            Cols = new string[] { number.Col1, number.Col2, number.Col3, number.Col4, number.Col5, number.Col6, number.Col7, number.Col8, number.Col9, number.Col10 };
        }

        public static List<int> get_list_status(GoalStatus status)
        {
            return get_list_status((int)status);
        }

        public static List<int> get_list_status(int status)
        {
            // For example, GoalStatus.Luckyed gives [1].
            return new List<int>() { status };
        }
    }
}
