/*
 * Keeps only the most recent appended texts, up to MaxLines of them, and joins them with newlines
 * when read. A lock guards the queue so that appends, reads and clears from different threads do
 * not interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace backend.util
{
    public class LimitedTextUtil
    {
        public int MaxLines { get; }
        private readonly Queue<string> _lines = new Queue<string>();
        private readonly object _lock = new object();

        public LimitedTextUtil(int maxLines)
        {
            // Zero or negative limits are rejected, so the queue always has room for at least one
            // entry.
            if (maxLines <= 0) throw new ArgumentOutOfRangeException(nameof(maxLines));
            MaxLines = maxLines;
        }

        public void Append(string text)
        {
            // Each Append call counts as one line, even when the text itself contains newlines.
            // Null input is ignored.
            if (text == null) return;

            lock (_lock)
            {
                _lines.Enqueue(text);
                // With MaxLines 3, appending A, B, C and then D drops A, leaving B, C, D.
                while (_lines.Count > MaxLines)
                {
                    _lines.Dequeue(); // 移除最老的行
                }
            }
        }

        public static LimitedTextUtil operator +(LimitedTextUtil lt, string text)
        {
            // The operator changes lt and returns the same object, so lt += "x" keeps the same
            // instance and its history.
            lt.Append(text);
            return lt;
        }

        public override string ToString()
        {
            lock (_lock)
            {
                return string.Join(Environment.NewLine, _lines);
            }
        }

        public string Text { get => ToString(); }

        public void Clear()
        {
            lock (_lock)
            {
                _lines.Clear();
            }
        }
    }
}
