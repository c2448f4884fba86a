// Stand-in for the FPS kit the game was built on, which can't be had here: the enemies' waypoints.
using UnityEngine;

public class WaypointGroup : MonoBehaviour { }
