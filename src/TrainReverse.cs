using UnityEngine;
using ZenFulcrum.Track;

/// <summary>
/// On the object named "Train Reverser": drives the player's train backward, the way
/// AITrainStartPoint starts the AI train.
/// </summary>
public class TrainReverse : MonoBehaviour
{
    public Track playerTrainTrack;

    public void DirectionBackward()
    {
        playerTrainTrack.acceleration.targetSpeed = -5f;
        playerTrainTrack.acceleration.maxForce = 10f;
        playerTrainTrack.brakes.maxForce = 0f;
    }
}
