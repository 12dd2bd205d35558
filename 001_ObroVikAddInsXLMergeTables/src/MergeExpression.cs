/*
 * Chain of master and lookup column pairs that form a merge condition, walked recursively from the
 * head. Exec passes column IDs and Exec2 passes the columns themselves to a handler, moving on
 * until the handler returns true. Count walks the whole chain with a handler that never stops.
 */
using System;

namespace ObroVik.AddIns.XLMergeTables
{
    internal class MergeExpression
    {
        internal MergeDataColumn Master { get; private set; }
        internal MergeDataColumn Lookup { get; private set; }
        internal MergeExpression Next { get; set; }
        internal MergeExpression(MergeDataColumn mColumn, MergeDataColumn lColumn)
        {
            Master = mColumn;
            Lookup = lColumn;
            Next = null;
        }
        internal int Count()
        {
            int result = 0;
            Exec((a,b) => 
                {
                    result++;
                    return false;
               }
            );
            return result;
        }
        internal void Exec(Func<int,int,bool> action)
        {
            // A missing master column is passed as ID -1, while Lookup is read without a check.
            var handled = action(Master != null ? Master.ID : -1, Lookup.ID);
            if (!handled && Next != null)
                Next.Exec(action);
        }
        internal void Exec2(Func<MergeDataColumn, MergeDataColumn, bool> action)
        {
            var handled = action(Master, Lookup);
            if (!handled && Next != null)
                Next.Exec2(action);
        }
    }
}
