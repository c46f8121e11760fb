using UnityEngine;

namespace Assets.opWeather.Scripts
{
  class WeatherProviderDarkSky
  {
  }
}
