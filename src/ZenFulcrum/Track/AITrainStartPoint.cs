/*
 * Trigger that starts an AI train when the player's engine passes through. It sets the AI track's
 * target speed and drive force, releases its brakes, turns the signal material red, and disables
 * its own collider so it fires only once. The static _signalRed and _signalFine are shared by all
 * instances and are reset by each instance's Start.
 */
using UnityEngine;

namespace ZenFulcrum.Track
{
    public class AITrainStartPoint : MonoBehaviour
    {

        public Track aiTrainTrack;

        public GameObject signal;
        Material _mat;

        public float _AITrainSpeed;

        public static bool _signalRed;
        public static int _signalFine;

        // Use this for initialization
        void Start()
        {

            _mat = signal.GetComponent<MeshRenderer>().material;

            _signalRed = false;

            _signalFine = 0;

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnTriggerEnter(Collider coll)
        {
            if (coll.gameObject.tag == "player_engine")
            {
                _signalFine = 0;
                _signalRed = true;

                aiTrainTrack.acceleration.targetSpeed = _AITrainSpeed;
                aiTrainTrack.acceleration.maxForce = 10f;
                aiTrainTrack.brakes.maxForce = 0f;
                print("Signal Red");

                _mat.color = new Color(1f, 0f, 0.0f, 0.196078435f);
                _mat.SetColor("_EmissionColor", new Color(1f, 0f, 0.0f, 0.196078435f));

                gameObject.GetComponent<Collider>().enabled = false;
            }
        }
    }
}
