/*
 * Marks a popup page class so PopupSemaphoresProvider lets several of it show together.
 */
using System;

namespace NORRATEC.Services.Helpers
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MultipleParallelInstancesAttribute : Attribute
    {
        public MultipleParallelInstancesAttribute()
        {
        }
    }
}
