using UnityEngine;
using ZenFulcrum.Track;

/// <summary>
/// A crash point. When the player engine enters it while the level is neither failed nor
/// completed, the engine stops and the crash screens open. It also keeps where both trains stood
/// at the start, for the respawn.
/// </summary>
public class LevelFailed : MonoBehaviour
{
    public static bool _levelFail;

    public UIManagerGamePlay _uiManagerGamePlay;
    public Track playerTrainTrack;

    GameObject _playerEngine;
    GameObject _aiEngine;
    Vector3 _playerStartPosition;
    Vector3 _aiStartPosition;

    void Start()
    {
        _levelFail = false;
        _playerEngine = GameObject.FindWithTag("player_engine");
        _aiEngine = GameObject.FindWithTag("ai_engine");
        _playerStartPosition = _playerEngine.transform.position;
        _aiStartPosition = _aiEngine.transform.position;
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "player_engine" && !_levelFail && !LevelComplete._levelCompleted)
        {
            _levelFail = true;
            coll.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<FailPointSound>().FailedSound();
            _uiManagerGamePlay.GetCrashObject(gameObject);
            _uiManagerGamePlay.LevelFailWhenCrashed();
        }
    }

    public void RespawnBackAIandPlayerTrain()
    {
        _aiEngine.transform.position = _aiStartPosition;
        _playerEngine.transform.position = _playerStartPosition;
    }

    /// <summary>
    /// Backs the player's train away faster than TrainReverse does, until PowerBreak stops it.
    /// </summary>
    public void OwnTrainGoBakFast()
    {
        playerTrainTrack.acceleration.targetSpeed = -10f;
        playerTrainTrack.acceleration.maxForce = 20f;
        playerTrainTrack.brakes.maxForce = 0f;
    }
}
