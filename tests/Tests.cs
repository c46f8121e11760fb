using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Assets.SimpleAndroidNotifications;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class Tests
{
  static readonly int port = FreePort();
  static readonly ForecastServer server = new ForecastServer("forecast.json", port);
  static readonly JObject forecast = JObject.Parse(File.ReadAllText("forecast.json"));

  static int FreePort()
  {
    var probe = new TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    int free = ((IPEndPoint)probe.LocalEndpoint).Port;
    probe.Stop();
    return free;
  }

  // the example's scene with the forecast stand-in's URL, before its first frame
  static Scene NewScene() => new Scene("http://127.0.0.1:" + port + "/forecast/");

  // the scene started at a fix, its frames run until the weather is shown
  static Scene Started()
  {
    Scene scene = NewScene();
    Input.location.SetFix(47.61f, -122.33f);
    scene.Run();
    return scene;
  }

  static string[] Active(WeatherWidget widget) =>
    Scene.Fields<GameObject>(widget).Where(o => o.activeSelf).Select(o => o.name).ToArray();

  static DateTime Local(JToken unixtime) => DateTimeOffset.FromUnixTimeSeconds((long)unixtime).LocalDateTime;

  [Fact]
  public void StartShowsTheWeatherFromTheForecastService()
  {
    int before = server.requests;
    Scene scene = NewScene();
    WeatherController controller = scene.controller;
    Input.location.SetFix(47.61f, -122.33f);
    scene.engine.Frame();
    Assert.Equal(LocationServiceStatus.Running, Input.location.status);
    Assert.True(controller.currentConditionsLoading.activeSelf);
    Assert.False(controller.currentConditionsReadout.activeSelf);
    scene.Run();
    JToken today = forecast["daily"]["data"][0];

    Assert.True(server.requests > before);
    Assert.False(controller.currentConditionsLoading.activeSelf);
    Assert.True(controller.currentConditionsReadout.activeSelf);
    foreach (WeatherWidget widget in new[] { controller.mainWidget, controller.currentConditionsWidget })
    {
      Assert.Equal(((double)forecast["currently"]["temperature"]).ToString("F0"), widget.conditionsTemp.text);
      Assert.Equal(((double)today["temperatureMin"]).ToString("F0"), widget.conditionsTempMin.text);
      Assert.Equal(((double)today["temperatureMax"]).ToString("F0"), widget.conditionsTempMax.text);
      Assert.Equal(((double)forecast["currently"]["windSpeed"]).ToString("F0"), widget.conditionsWind.text);
      Assert.Equal(((double)today["precipProbability"] * 100).ToString("F0"), widget.conditionsPrecipChance.text);
      Assert.Matches(@"^\d{1,2}:\d\d [AP]M$", widget.conditionsTime.text);
      Assert.Equal(DateTime.Now.ToString("dddd"), widget.conditionsDayName.text);
      Assert.Equal(new[] { "widgetRain", "sceneRainyDay" }, Active(widget));
      Assert.Equal("animationRainyDay", widget.conditionsAnimator.playing);
    }
  }

  [Fact]
  public void ForecastWidgetsShowTheDailyData()
  {
    Scene scene = Started();
    // widget, scene and animation of each day's icon: rain, clear-day, partly-cloudy-day, cloudy, sleet, fog, clear-day
    string[][] shown = { new[] { "widgetRain", "sceneRainyDay", "animationRainyDay" }, new[] { "widgetClearDay", "sceneClearDay", "animationClearDay" },
      new[] { "widgetPartlyCloudyDay", "scenePartlyCloudyDay", "animationPartlyCloudyDay" }, new[] { "widgetCloudy", "sceneCloudyDay", "animationCloudyDay" },
      new[] { "widgetSnow", "sceneSnow", "animationSnow" }, new[] { "widgetClearDay", "sceneClearDay", "animationClearDay" }, new[] { "widgetClearDay", "sceneClearDay", "animationClearDay" } };
    for (int i = 0; i < 7; i++)
    {
      JToken day = forecast["daily"]["data"][i];
      foreach (WeatherWidget widget in new[] { scene.controller.forecastWidgets[i], scene.controller.altForecastWidgets[i] })
      {
        Assert.Equal(Local(day["time"]).ToString("dddd"), widget.conditionsDayName.text);
        Assert.Equal(((double)day["temperatureMax"]).ToString("F0"), widget.conditionsTempMax.text);
        Assert.Equal(((double)day["temperatureMin"]).ToString("F0"), widget.conditionsTempMin.text);
        Assert.Equal(((double)day["windSpeed"]).ToString("F0"), widget.conditionsWind.text);
        Assert.Equal(((double)day["precipProbability"] * 100).ToString("F0"), widget.conditionsPrecipChance.text);
        Assert.Equal(shown[i][..2], Active(widget));
        Assert.Equal(shown[i][2], widget.conditionsAnimator.playing);
      }
    }
  }

  [Fact]
  public void PlantPlotFollowsTheCurrentWeather()
  {
    Scene scene = Started();
    PlantPlot plot = scene.controller.plantPlots[0];

    Assert.Equal(scene.controller.mainWidget.conditionsTemp.text, plot.conditionsTemp.text);
    Assert.Equal(new[] { "widgetRain", "sceneRainyDay" }, Active(plot));
    Assert.Equal("animationRainyDay", plot.conditionsAnimator.playing);
  }

  [Fact]
  public void ButtonsSwitchScreensAndMenus()
  {
    WeatherController controller = NewScene().controller;

    foreach (var (show, hide, screen) in new (Action, Action, GameObject)[] {
      (controller.ShowForecast, controller.HideForecastConditions, controller.forecastConditionsScreen),
      (controller.ShowCurrentConditions, controller.HideCurrentConditions, controller.currentConditionsScreen) })
    {
      show();
      Assert.True(screen.activeSelf);
      Assert.False(controller.menuPanel.activeSelf || controller.mainReadoutPanel.activeSelf);
      hide();
      Assert.False(screen.activeSelf);
      Assert.True(controller.menuPanel.activeSelf && controller.mainReadoutPanel.activeSelf);
    }
  }

  [Fact]
  public void ResumeRefreshesTheWeatherOnTheCurrentConditionsScreen()
  {
    Scene scene = Started();
    int before = server.requests;
    Assert.False(scene.controller.currentConditionsScreen.activeSelf);

    scene.Press("resume");
    Assert.True(scene.controller.currentConditionsLoading.activeSelf);
    scene.Run();

    Assert.True(server.requests > before);
    Assert.True(scene.controller.currentConditionsScreen.activeSelf);
    Assert.False(scene.controller.menuPanel.activeSelf);
    Assert.False(scene.controller.currentConditionsLoading.activeSelf);

    // a failed request stops the loading
    scene.controller.forecastUrl = "http://127.0.0.1:" + port + "/missing/";
    scene.Press("RefreshWeather");
    scene.Run();
    Assert.False(scene.controller.currentConditionsLoading.activeSelf);
  }

  [Fact]
  public void WeatherTestShowsClearHotAndClearCold()
  {
    Scene scene = NewScene();
    scene.engine.Frame();
    WeatherController controller = scene.controller;

    controller.onWeatherTest(WeatherTypes.ClearHot, DayTypes.Night);
    foreach (WeatherWidget widget in new[] { controller.mainWidget, controller.currentConditionsWidget, controller.plantPlots[0] })
    {
      Assert.Equal("80", widget.conditionsTemp.text);
      Assert.Equal(new[] { "widgetHotNight", "sceneHotNight" }, Active(widget));
      Assert.Equal("animationHot", widget.conditionsAnimator.playing);
    }
    controller.onWeatherTest(WeatherTypes.ClearCold, DayTypes.Day, 20, 5);
    Assert.Equal("20", controller.plantPlots[0].conditionsTemp.text);
    Assert.Equal("5", controller.mainWidget.conditionsWind.text);
    Assert.Equal(new[] { "widgetColdDay", "sceneColdDay" }, Active(controller.currentConditionsWidget));
    Assert.Equal("animationCold", controller.mainWidget.conditionsAnimator.playing);
  }

  [Fact]
  public void EachFrameFeedsARandomValueToEveryConditionsAnimator()
  {
    Scene scene = NewScene();
    scene.engine.Frame();
    float[] first = scene.Widgets.Select(w => w.conditionsAnimator.GetFloat("Random")).ToArray();
    scene.engine.Frame();
    float[] second = scene.Widgets.Select(w => w.conditionsAnimator.GetFloat("Random")).ToArray();

    Assert.Equal(17, first.Length);
    Assert.All(first.Zip(second), pair => Assert.NotEqual(pair.First, pair.Second));
  }

  // a response whose current point has the icon and time, today with sunrise at 7:00 and sunset at 17:00 local time
  static DSWeatherResponse Response(string icon, int hour)
  {
    var day = new DateTimeOffset(new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Local));
    var today = new DSDataPoint { time = day.ToUnixTimeSeconds(), sunriseTime = day.AddHours(7).ToUnixTimeSeconds(), sunsetTime = day.AddHours(17).ToUnixTimeSeconds() };
    return new DSWeatherResponse {
      currently = new DSDataPoint { icon = icon, time = day.AddHours(hour).ToUnixTimeSeconds() },
      daily = new DSDataBlock { data = Enumerable.Repeat(today, 7).ToList() } };
  }

  [Theory]
  [InlineData("clear-day", "widgetClearDay")]
  [InlineData("clear-night", "widgetClearDay")]
  [InlineData("rain", "widgetRain")]
  [InlineData("sleet", "widgetSnow")]
  [InlineData("snow", "widgetSnow")]
  [InlineData("cloudy", "widgetCloudy")]
  [InlineData("partly-cloudy-day", "widgetPartlyCloudyDay")]
  [InlineData("partly-cloudy-night", "widgetPartlyCloudyDay")]
  [InlineData("tornado", "widgetClearDay")]
  public void DarkSkyIconGivesTheWeatherType(string icon, string widget)
  {
    Scene scene = NewScene();
    scene.controller.mainWidget.Initialize();
    scene.controller.OnWeatherUpdate(Response(icon, 12));
    Assert.Equal(widget, Active(scene.controller.mainWidget)[0]);
  }

  [Theory]
  [InlineData(5, "widgetClearNight")]
  [InlineData(12, "widgetClearDay")]
  [InlineData(20, "widgetClearNight")]
  public void SunriseAndSunsetGiveDayOrNight(int hour, string widget)
  {
    Scene scene = NewScene();
    scene.controller.mainWidget.Initialize();
    scene.controller.OnWeatherUpdate(Response("clear-day", hour));
    Assert.Equal(widget, Active(scene.controller.mainWidget)[0]);
  }

  [Fact]
  public void ReadoutsFormatTimeAndMissingRainChance()
  {
    var widget = new WeatherWidget { conditionsTime = new Text(), conditionsPrecipChance = new Text() };
    foreach (var (hour, minute, shown) in new[] { (0, 5, "12:05 AM"), (12, 0, "12:00 PM"), (14, 30, "2:30 PM") })
    {
      widget.OnWeatherUpdateDisplay(WeatherTypes.Clear, DayTypes.Day, new DateTime(2026, 6, 1, hour, minute, 0), 70, 0, null, 60, 80);
      Assert.Equal(shown, widget.conditionsTime.text);
      Assert.Equal("0", widget.conditionsPrecipChance.text);
    }
  }

  [Fact]
  public void MorningRemindersAreReplacedOnResume()
  {
    Scene scene = NewScene();
    scene.engine.Frame();
    DateTime now = DateTime.Now;
    DateTime seven = now.Date.AddHours(now.Hour < 7 ? 7 : 31);

    Assert.Equal(new[] { seven, seven.AddDays(1) }, NotificationManager.scheduled.Select(n => n.due.AddTicks(-(n.due.Ticks % TimeSpan.TicksPerSecond))));
    Assert.Equal(new[] { "Wake Up - It's Tiki Time!", "Wake Up - Tiki Misses You!" }, NotificationManager.scheduled.Select(n => n.message));
    Assert.All(NotificationManager.scheduled, n => Assert.Equal("Tiki Weather", n.title));
    scene.Press("resume");
    Assert.Equal(2, NotificationManager.scheduled.Count);
  }

  [Fact]
  public void StoreDeclinesUnpaidAndSellsOnlyConfiguredProducts()
  {
    Scene scene = NewScene();
    var log = new StringWriter();
    TextWriter console = Console.Out;
    Console.SetOut(log);
    try
    {
      scene.engine.Frame();
      scene.purchaser.BuyConsumable();
      Assert.Contains("OnPurchaseFailed: FAIL. Product: '5coins', PurchaseFailureReason: PaymentDeclined", log.ToString());
      UnityPurchasing.paid = true;
      scene.purchaser.BuyConsumable();
      Assert.Contains("ProcessPurchase: PASS. Product: '5coins'", log.ToString());
      scene.purchaser.BuySubscription();
      Assert.Contains("BuyProductID: FAIL. Not purchasing product", log.ToString());
      Assert.DoesNotContain("'subscription'", log.ToString());
    }
    finally
    {
      UnityPurchasing.paid = false;
      Console.SetOut(console);
    }
  }
}
