// Stand-in for ZenFulcrum's Track: a track piece's acceleration (target speed and force) and brakes
// (force), which the game's scripts set to drive and stop trains. It simulates no physics.
using UnityEngine;

namespace ZenFulcrum.Track
{
    public class Track : MonoBehaviour
    {
        public class SpeedAndForce
        {
            public float targetSpeed;
            public float maxForce;
        }

        public SpeedAndForce acceleration = new SpeedAndForce();
        public SpeedAndForce brakes = new SpeedAndForce();
    }
}
