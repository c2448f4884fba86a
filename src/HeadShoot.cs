/*
 * Headshot banner animation chained through DOTween completion callbacks. On enable it scales to
 * 1.1 in 0.1 s, waits 2 s and scales back to 1, fades the image out over 1 s, then deactivates
 * itself. SetUpdate(true) runs each tween on unscaled time, so the banner still plays while
 * Time.timeScale is 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HeadShoot : MonoBehaviour
{
	public RectTransform HeadShootRectCom;
	public Image HeadShootImgCom;
	void OnEnable ()
	{
		HeadShootRectCom.DOScale(new Vector3(1.1f,1.1f,1.1f),0.1f).SetUpdate(true).OnComplete(PlaySmallAnim);
	}

	public void PlaySmallAnim(){
		HeadShootRectCom.DOScale (new Vector3 (1.0f, 1.0f, 1.0f), 0.1f).SetDelay(2.0f).SetUpdate(true).OnComplete (PlayAlphaAnim);
	}

	public void PlayAlphaAnim(){
		HeadShootImgCom.DOFade (0.0f, 1.0f).SetUpdate(true).OnComplete (SetDisableSelf);
	}

	/// <summary>
	/// Resets the scale to 0.5 and fades the alpha back to 1 over 0.1 s, so the next enable starts
	/// from the same state.
	/// </summary>
	public void SetDisableSelf(){
		this.gameObject.SetActive (false);
		gameObject.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		HeadShootImgCom.DOFade (1.0f, 0.1f).SetUpdate(true);
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
