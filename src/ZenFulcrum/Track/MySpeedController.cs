using UnityEngine;

namespace ZenFulcrum.Track
{
    /// <summary>
    /// On the player engine. Counts the speed checkpoints (tag speed_checkpoint) passed faster
    /// than _speedLimit, and keeps "Distance" (km) and "Timetime" (seconds) of the drive so far.
    /// </summary>
    public class MySpeedController : MonoBehaviour
    {
        public static int _speedCheckPointCount;

        public float _speedLimit;

        Rigidbody _rigidbody;
        float _distance;
        float _time;

        void Start()
        {
            _speedCheckPointCount = 0;
            _rigidbody = GetComponent<Rigidbody>();
        }

        void Update()
        {
            float speed = _rigidbody.velocity.magnitude;
            if (speed > 0 && !_rigidbody.isKinematic)
            {
                _distance += speed * Time.deltaTime;
                _time += Time.deltaTime;
                PlayerPrefs.SetString("Distance", (_distance / 1000f).ToString("0.00"));
                PlayerPrefs.SetString("Timetime", _time.ToString("0"));
            }
        }

        private void OnTriggerEnter(Collider coll)
        {
            if (coll.gameObject.tag == "speed_checkpoint" && _rigidbody.velocity.magnitude > _speedLimit)
            {
                _speedCheckPointCount++;
            }
        }
    }
}
