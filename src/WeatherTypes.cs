// enum representing the different states of visible weather on the screen
public enum WeatherTypes
  {
    Clear,
    Rainy,
    Snowy,
    Cloudy,
    PartlyCloudy,

    ClearCold,
    ClearHot,
  }
