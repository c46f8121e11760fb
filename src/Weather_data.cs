using System;
using System.Collections.Generic;
using UnityEngine;

// This script includes C# data structure class data models for the weather service's JSON format
// Note that marking a class as [Serializable] allows Unity's JSON utility to import it correctly.

[System.Serializable]
public class DSWeatherResponse
{
  public DSDataPoint currently;
  public DSDataBlock daily;
  public List<DSDataPoint> hourly;
}


[System.Serializable]
public class DSDataBlock
{
  public string summary;
  public string icon;

  public List<DSDataPoint> data;
}

[System.Serializable]
public class DSDataPoint
{
  public long time;
  public long sunsetTime;
  public long sunriseTime;

  public string icon;
  public double temperature;
  public double apparentTemperature;

  public double temperatureMax;
  public double temperatureMin;

  public double windSpeed;
  public double windBearing;

  public double precipIntensity;
  public string precipType;
  public double precipProbability;

  public double moonPhase;


}
