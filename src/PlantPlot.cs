using UnityEngine;

// This script represents a plant plot: its own weather widget, with widgets,
// scenes and animations for each weather type, that follows the current weather
public class PlantPlot : WeatherWidget {

  // the controller initialises only its own widgets
  void Start ()
  {
    Initialize();
  }
}
