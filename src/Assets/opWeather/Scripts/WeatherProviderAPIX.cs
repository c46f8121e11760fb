using System;
using UnityEngine;

namespace Assets.opWeather.Scripts
{
  class WeatherProviderAPIX
  {
    public static void GetWeatherData(float lat, float lon, Action<DSWeatherResponse> onfinished)
    {
    }
  }
}
