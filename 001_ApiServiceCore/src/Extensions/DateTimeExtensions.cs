namespace ApiService.Core.Extensions
{
  using System;
  using System.Globalization;

  /// <summary>
  /// Extensions for DateTime objects
  /// </summary>
  public static class DateTimeExtensions
  {
    /// <summary>
    /// Converts this date to the standard URL parameter format that should be used for parameters on the web api
    /// </summary>
    /// <param name="date">The date being converted to URL formatting.</param>
    /// <param name="includeTimeZone">boolean includeTimeZone indicating whether we should include timezone or not</param>
    /// <returns>url formatted DateTime</returns>
    public static string ToUrlParameter(this DateTime date, bool includeTimeZone = false)
    {
      // Without a time zone the time is written as is, with no offset, for example
      // 2021-03-04T05:06:07.
      if (!includeTimeZone)
      {
        return date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
      }

      // The fixed ".0Z" suffix marks the value as UTC but does not convert it, so a local DateTime
      // must be made UTC before this call.
      return date.ToString("yyyy-MM-ddTHH:mm:ss.0Z", CultureInfo.InvariantCulture);
    }
  }
}
