using System;
using NORRATEC.Mvvm.Enums;

namespace NORRATEC.Mvvm.NorratecEventArgs.Gestures
{
    /// <summary>
    /// A swipe and the index of the item shown after it.
    /// </summary>
    [Obsolete("Please don't use this as it might be removed anytime.")]
    public class SwipeEventArgs : EventArgs
    {
        public SwipeEventArgs(SwipeDirection direction, int index)
        {
            Direction = direction;
            Index = index;
        }

        public SwipeDirection Direction { get; }

        public int Index { get; }
    }
}
