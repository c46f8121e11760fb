using Assets.opWeather.Scripts;
using UnityEngine;

namespace Assets.opWeather.Scripts
{
  class WeatherProviderYahoo
  {
  }
}
