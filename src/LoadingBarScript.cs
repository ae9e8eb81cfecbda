/*
 * Loads a scene by build index asynchronously, showing _loadingScreen and copying load progress
 * into _slider every frame until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingBarScript : MonoBehaviour {

	public GameObject _loadingScreen;
	public Slider _slider;

	/// <summary>
	/// Entry point; the coroutine runs on this component, so the component must stay active for the
	/// load loop to keep updating.
	/// </summary>
	public void LoadLevel(int sceneIndex){
		
		StartCoroutine(LoadAsynchronously(sceneIndex));
		
	}

	IEnumerator LoadAsynchronously(int sceneIndex){


		AsyncOperation ao = SceneManager.LoadSceneAsync(sceneIndex);

		_loadingScreen.SetActive(true);

		while (!ao.isDone) {

			_slider.value = ao.progress;

			yield return null;

		}

	}

}
