using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// This script represents a weather widget on the screen
// This includes a set of visual elements that appear when
// a given weather type is set to visible.

// This script extends AnimationWidget to animate the character for each weather type
public class WeatherWidget : AnimationWidget {

  public Text conditionsTemp;
  public Text conditionsTempMin;
  public Text conditionsTempMax;
  public Text conditionsWind;
  public Text conditionsTime;
  public Text conditionsPrecipChance;
  public Text conditionsDayName;

  public GameObject widgetClearNight;
  public GameObject widgetClearDay;
  public GameObject widgetRain;
  public GameObject widgetCloudy;
  public GameObject widgetSnow;

  public GameObject widgetPartlyCloudyDay;
  public GameObject widgetPartlyCloudyNight;

  public GameObject widgetHotDay;
  public GameObject widgetColdDay;
  public GameObject widgetHotNight;
  public GameObject widgetColdNight;
  

  public GameObject sceneClearNight;
  public GameObject sceneClearDay;
  public GameObject sceneRainyDay;
  public GameObject sceneRainyNight;
  public GameObject sceneCloudyDay;
  public GameObject sceneCloudyNight;
  public GameObject sceneSnow;

  public GameObject scenePartlyCloudyDay;
  public GameObject scenePartlyCloudyNight;

  public GameObject sceneHotDay;
  public GameObject sceneColdDay;
  public GameObject sceneHotNight;
  public GameObject sceneColdNight;

  public string animationClearNight;
  public string animationClearDay;

  public string animationRain;
  public string animationRainyDay;
  public string animationRainyNight;

  public string animationCloudy;
  public string animationCloudyDay;
  public string animationCloudyNight;


  public string animationSnow;

  public string animationPartlyCloudyDay;
  public string animationPartlyCloudyNight;

  public string animationHot;
  public string animationCold;








  // List of widgets that can be toggled by which weather type is activated
  List<GameObject> widgets = new List<GameObject>();
  List<GameObject> scenes = new List<GameObject>();

  public void Initialize()
  {
    InitializeWidgets();
    InitializeScenes();

    HideWidgets();
    HideScenes();

  }

  // feed a random value to the conditions animator
  void Update ()
  {
    if (conditionsAnimator != null)
    {
      float value = UnityEngine.Random.value;
      conditionsAnimator.SetFloat("Random", value);
    }
  }


  // Walk the field of view widgets grouped by weather type,
  // add them to the list
  void InitializeWidgets ()
  {
    addWidget (widgetClearNight);
    addWidget(widgetClearDay);
    
    addWidget (widgetRain);
    
    addWidget (widgetCloudy);
    
    addWidget (widgetSnow);
    

    addWidget (widgetPartlyCloudyDay);
    addWidget (widgetPartlyCloudyNight);

    addWidget(widgetHotDay);
    addWidget(widgetHotNight);

    addWidget(widgetColdDay);
    addWidget(widgetColdNight);
  }

  void InitializeScenes()
  {
    addScene(sceneClearNight);
    addScene(sceneClearDay);
    
    addScene(sceneRainyDay);

    addScene(sceneRainyNight);
    
    addScene(sceneCloudyDay);
    addScene(sceneCloudyNight);

    addScene(sceneSnow);


    addScene(scenePartlyCloudyDay);
    addScene(scenePartlyCloudyNight);


    addScene(sceneHotDay);
    addScene(sceneHotNight);
    addScene(sceneColdDay);
    addScene(sceneColdNight);
  }

  // add a game object to the list of field of view widgets in this scene
  void addWidget (GameObject widget)
  {
    if (widget != null)
    {
      widgets.Add (widget);
    }
  }

  void addScene(GameObject scene)
  {
    if (scene != null)
    {
      scenes.Add(scene);
    }
  }

  // show one of the weather widgets
  public void showWidget (GameObject widget)
  {
    if (widget != null)
    {
      widget.SetActive (true);
    }
  }

  // Hide all the field of view Widgets
  void HideWidgets ()
  {
    foreach( GameObject widget in widgets)
    {
      widget.SetActive (false);
    }
  }

  public void HideScenes()
  {
    foreach (GameObject scene in scenes)
    {
      if (scene != null)
      {
        scene.SetActive(false);
      }
    }
  }

  public void showScene(GameObject scene)
  {
    if (scene != null)
    {
      HideScenes();
      scene.SetActive(true);
    }
  }

  // Show a weather widget and scene based on the weather type and show the
  // readouts that go with it
  // - temperature, min and max temperature
  // - wind speed and chance of precipitation
  // - time and day name
  public void OnWeatherUpdateDisplay (WeatherTypes weathertype, DayTypes daytype, DateTime time, double temperature,  double windspeed, double? chanceprecip, double mintemp, double maxtemp)
  {
    if (conditionsTemp != null)
    {
      conditionsTemp.text = temperature.ToString("F0");
    }

    if(conditionsTempMin != null)
    {
      conditionsTempMin.text = mintemp.ToString("F0");
    }

    if(conditionsTempMax != null)
    {
      conditionsTempMax.text = maxtemp.ToString("F0");
    }
    
    if(conditionsWind != null)
    {
      conditionsWind.text = windspeed.ToString("F0");
    }

    if(conditionsPrecipChance != null)
    {
      conditionsPrecipChance.text = (chanceprecip == null) ? "0" : (chanceprecip.Value * 100.0).ToString("F0");
    }

    if(conditionsTime != null)
    {
      string hourstr;
      int hour = time.Hour;
      if (hour == 0)
      {
        hourstr = "12:" + time.Minute.ToString("00") + " AM";
      }
      else if (hour < 12)
      {
        hourstr = time.Hour.ToString() + ":" + time.Minute.ToString("00") + " AM";

      }
      else
      {
        if (hour > 12)
          hour -= 12;
        hourstr = hour.ToString() + ":" + time.Minute.ToString("00") + " PM";
      }
      

      // e.g. 2:30 PM
      conditionsTime.text = hourstr;
    }


    if(conditionsDayName != null)
    {
      conditionsDayName.text = time.ToString("dddd");
    }
    HideWidgets ();
    HideScenes();
    

    if (weathertype == WeatherTypes.Clear)
    {
      if (daytype == DayTypes.Day)
      {
        showWidget(widgetClearDay);
        showScene(sceneClearDay);
        animateCharacter(animationClearDay);
      }
      else if(daytype == DayTypes.Night)
      {
        showWidget(widgetClearNight);
        showScene(sceneClearNight);
        animateCharacter(animationClearNight);
      }
    }
    else if (weathertype == WeatherTypes.Cloudy)
    {
      showWidget(widgetCloudy);
      animateCharacter(animationCloudy);
      if (daytype == DayTypes.Day)
      {
        showScene(sceneCloudyDay);
        animateCharacter(animationCloudyDay);
      }
      else if (daytype == DayTypes.Night)
      {
        showScene(sceneCloudyNight);
        animateCharacter(animationCloudyNight);
      }
    }
    else if (weathertype == WeatherTypes.Rainy)
    {
      showWidget(widgetRain);
      animateCharacter(animationRain);

      if (daytype == DayTypes.Day)
      {
        showScene(sceneRainyDay);
        animateCharacter(animationRainyDay);
      }
      else if (daytype == DayTypes.Night)
      {
        showScene(sceneRainyNight);
        animateCharacter(animationRainyNight);
      }
    }
    else if (weathertype == WeatherTypes.Snowy)
    {
      showWidget(widgetSnow);
      showScene(sceneSnow);
      animateCharacter(animationSnow);
    }
    else if (weathertype == WeatherTypes.PartlyCloudy)
    {
      if (daytype == DayTypes.Day)
      {
        showWidget(widgetPartlyCloudyDay);
        showScene(scenePartlyCloudyDay);
        animateCharacter(animationPartlyCloudyDay);
      }
      else if (daytype == DayTypes.Night)
      {
        showWidget(widgetPartlyCloudyNight);
        showScene(scenePartlyCloudyNight);
        animateCharacter(animationPartlyCloudyNight);
      }
    }

    else if (weathertype == WeatherTypes.ClearCold)
    {
      if (daytype == DayTypes.Day)
      {
        showWidget(widgetColdDay);
        showScene(sceneColdDay);
      }
      else if (daytype == DayTypes.Night)
      {
        showWidget(widgetColdNight);
        showScene(sceneColdNight);
      }
      animateCharacter(animationCold);
    }

    else if (weathertype == WeatherTypes.ClearHot)
    {
      if (daytype == DayTypes.Day)
      {
        showWidget(widgetHotDay);
        showScene(sceneHotDay);
      }
      else if (daytype == DayTypes.Night)
      {
        showWidget(widgetHotNight);
        showScene(sceneHotNight);
      }
      animateCharacter(animationHot);
    }

  }
}
