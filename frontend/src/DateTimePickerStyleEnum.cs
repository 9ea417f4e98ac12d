/*
 * Lists two picker styles; DateTime comes first, so it is the default value.
 */
using System;
namespace frontend
{
    public enum DateTimePickerStyleEnum
    {
        DateTime, Time
    }
}
