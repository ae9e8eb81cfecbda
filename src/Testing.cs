using UnityEngine;

/// <summary>
/// Unity adds a Rigidbody whenever this component is added.
/// </summary>
[RequireComponent (typeof(Rigidbody))]

public class Testing : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
