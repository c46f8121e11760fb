public enum DayTypes
  {
    Day,
    Night,
  }
