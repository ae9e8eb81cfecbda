using UnityEngine;

/// <summary>
/// Empty component with no fields or behaviour.
/// </summary>
public class Cubecut : MonoBehaviour
{


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
}
