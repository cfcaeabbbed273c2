// Stands in for the Simple Waypoint System's spline mover: nothing moves here, Pause only marks it stopped.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		bool paused;

		public void Pause (float pauseTime = 0f) { paused = true; }

		public override string ToString () { return "splineMove " + (paused ? "paused" : "moving"); }
	}
}
