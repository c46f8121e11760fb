// The start: Unity's part and no more. It builds the scene's objects with blank placeholders for the scene's art,
// runs Start and frames until the weather is shown and prints the screen; then each typed line is a button press.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
  public readonly Engine engine = new Engine();
  public readonly WeatherController controller;
  public readonly Purchaser purchaser;

  public Scene(string forecastUrl)
  {
    controller = Make<WeatherController>("WeatherController");
    controller.forecastUrl = forecastUrl;
    controller.currentConditionsScreen.SetActive(false);
    controller.forecastConditionsScreen.SetActive(false);
    controller.mainWidget = Make<WeatherWidget>("mainWidget");
    controller.currentConditionsWidget = Make<WeatherWidget>("currentConditionsWidget");
    controller.forecastWidgets = Enumerable.Range(0, 7).Select(i => Make<WeatherWidget>("forecastWidget" + i)).ToList();
    controller.altForecastWidgets = Enumerable.Range(0, 7).Select(i => Make<WeatherWidget>("altForecastWidget" + i)).ToList();
    controller.plantPlots = new List<PlantPlot> { Make<PlantPlot>("plantPlot") };
    Make<opWeatherNotifications>("opWeatherNotifications");
    purchaser = Make<Purchaser>("Purchaser");
  }

  // a behaviour of the scene, each GameObject, Text, Animator and animation name a blank placeholder named after its field
  T Make<T>(string name) where T : MonoBehaviour, new()
  {
    var behaviour = new T { name = name };
    foreach (FieldInfo field in typeof(T).GetFields())
    {
      if (field.FieldType == typeof(GameObject))
        field.SetValue(behaviour, new GameObject(field.Name));
      else if (field.FieldType == typeof(Text))
        field.SetValue(behaviour, new Text { name = field.Name });
      else if (field.FieldType == typeof(Animator))
        field.SetValue(behaviour, new Animator());
      else if (field.FieldType == typeof(string) && field.Name.StartsWith("animation"))
        field.SetValue(behaviour, field.Name);
    }
    engine.behaviours.Add(behaviour);
    return behaviour;
  }

  public IEnumerable<WeatherWidget> Widgets =>
    new[] { controller.mainWidget, controller.currentConditionsWidget }.Concat(controller.forecastWidgets).Concat(controller.altForecastWidgets).Concat(controller.plantPlots);

  // frames until the weather is shown, ten seconds at most
  public void Run()
  {
    for (int frame = 0; frame == 0 || controller.isUpdatingWeather && frame < 1000; frame++)
    {
      engine.Frame();
      Thread.Sleep(10);
    }
  }

  // a button press: a public method of a scene behaviour with its arguments, or pause / resume
  public void Press(string line)
  {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words[0] == "pause" || words[0] == "resume")
    {
      engine.Pause(words[0] == "pause");
      return;
    }
    foreach (MonoBehaviour behaviour in engine.behaviours)
    {
      MethodInfo method = behaviour.GetType().GetMethod(words[0]);
      if (method == null)
        continue;
      object[] args = method.GetParameters().Select((p, i) => i + 1 >= words.Length ? p.DefaultValue
        : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, words[i + 1]) : Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
      method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
      return;
    }
    Console.WriteLine("no such button: " + words[0]);
  }

  // which screens and panels are active, and each widget's readouts with its active widget, scene and animation
  public string Screen()
  {
    var screen = new StringBuilder(string.Join(" ", Fields<GameObject>(controller).Select(o => o.name + (o.activeSelf ? ":on" : ":off"))) + "\n");
    foreach (WeatherWidget widget in Widgets)
      screen.Append(widget.name + ": " + string.Join(" ", Fields<Text>(widget).Select(t => t.name.Replace("conditions", "") + "=" + t.text))
        + " | " + string.Join(" ", Fields<GameObject>(widget).Where(o => o.activeSelf).Select(o => o.name)) + " " + widget.conditionsAnimator.playing + "\n");
    return screen.ToString();
  }

  public static IEnumerable<T> Fields<T>(object behaviour) =>
    behaviour.GetType().GetFields().Where(f => f.FieldType == typeof(T)).Select(f => (T)f.GetValue(behaviour));

  // Example <forecast URL> <latitude> <longitude>
  static void Main(string[] args)
  {
    var scene = new Scene(args[0]);
    Input.location.SetFix(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
    scene.Run();
    Console.Write(scene.Screen());
    string line;
    while ((line = Console.ReadLine()) != null)
    {
      if (line.Trim() == "")
        continue;
      try
      {
        scene.Press(line);
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
      }
      scene.Run();
      Console.Write(scene.Screen());
    }
  }
}
