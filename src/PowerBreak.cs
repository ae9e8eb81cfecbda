using UnityEngine;
using ZenFulcrum.Track;

/// <summary>
/// Brakes the player's train: the track stops pulling and its brakes come on.
/// </summary>
public class PowerBreak : MonoBehaviour
{
    public Track playerTrainTrack;

    public void MyPowerBreak()
    {
        playerTrainTrack.acceleration.maxForce = 0f;
        playerTrainTrack.brakes.maxForce = 100f;
    }
}
