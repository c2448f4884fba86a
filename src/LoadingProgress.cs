/*
 * Loading screen. 0.1 s after Start it loads scene index 2 asynchronously with activation held
 * back, moving the slider one percent per frame toward the reported progress. Update mirrors the
 * slider as a whole-number percentage. Unity reports progress only up to 0.9 while activation is
 * held, so the bar is run on to 100 before activation is allowed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadingProgress : MonoBehaviour
{

	public Text progressText;
	public Slider sliderCom;

	void Start() {
		StartCoroutine(StartLoading(2, 0.1f));
	}
	// Update is called once per frame
	void Update()
	{
		UpdateProgress();
	}

	public void UpdateProgress() {
		float progress = sliderCom.value;
		// The cast truncates, so a slider value of 0.999 shows 99%.
		int displayProgress = (int) (progress * 100);
		progressText.text = displayProgress.ToString() + "%";
	}

	IEnumerator StartLoading(int scene, float deltaTime) {
		yield return new WaitForSeconds(deltaTime);


		int displayProgress = 0;
		int toProgress = 0;


		AsyncOperation op = Application.LoadLevelAsync(scene);
		op.allowSceneActivation = false;
		// The bar never jumps. For example, an op.progress of 0.45 gives a target of 45, and the
		// display climbs one step per frame from its current value.
		while (op.progress < 0.9f) {
			toProgress = (int) (op.progress * 100);
			while (displayProgress < toProgress) {
				displayProgress++;
				SetLoadingPercentage(displayProgress);
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}
		toProgress = 100;
		while (displayProgress < toProgress) {
			++displayProgress;
			SetLoadingPercentage(displayProgress);
			yield return new WaitForEndOfFrame();
		}
		// Allowing activation lets the loaded scene replace this one.
		op.allowSceneActivation = true;
	}

	void SetLoadingPercentage(int per){
		sliderCom.value = per / 100.0f;
	}
}
