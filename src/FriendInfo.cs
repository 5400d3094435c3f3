/*
 * Holds one friend's profile and fetches two extras lazily. The FriendInfoResponse comes from the
 * server and is cached after the first reply. The photo texture is downloaded once from the photo
 * URL by a coroutine run on the UI root. Later calls answer from these caches, and SetTexture
 * scales the photo into the requested box and hides the loading object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FriendInfo
{
	public string uid;
	public string name;
	public string lastName;
	public string photo;
	public Dictionary<string, int> campaigns;

	private Texture2D mTex;
	internal FriendInfoResponse friendInfoResponse;
	private Action<FriendInfoResponse> additionalDataCallback;
	

	public void GetAdditionalData(Action<FriendInfoResponse> additionalCallback, bool forced = false)
	{
		this.additionalDataCallback = additionalCallback;
		// Only the latest callback is kept; forced skips the cached reply and always asks the
		// server again.
		if (friendInfoResponse == null || forced)
			Session.IntegrationService.GetFriendInfo(this, GetFriendInfoCallback);
		else GetFriendInfoCallback(friendInfoResponse);
	}

	private void GetFriendInfoCallback(FriendInfoResponse obj)
	{
		friendInfoResponse = obj;
		additionalDataCallback.Invoke(obj);
	}

	internal void GetPhoto(GameObject loading, UITexture photoTexture, int photoW = 100, int photoH = 100)
	{
		if (mTex == null)
		{
			GuiBase.uiRoot2D.StartCoroutine(StartDownload(loading, photoTexture, photoW, photoH));
		}
		else
		{
			SetTexture(loading, photoTexture, photoW, photoH);
		}
	}

	private IEnumerator StartDownload(GameObject loading, UITexture photoTexture, int photoW, int photoH)
	{
		NGUITools.SetActive(loading, true);

		WWW www = new WWW(photo);
		yield return www;
		// On error the loading object is hidden and mTex stays null, so the next GetPhoto starts a
		// new download.
		if (www.error != null)
		{
			Debug.Log(www.error);
			NGUITools.SetActive(loading, false);
		}
		else
		{
			mTex = www.texture;
			if (mTex != null)
			{
				SetTexture(loading, photoTexture, photoW, photoH);
			}
		}
		www.Dispose();
	}

	private void SetTexture(GameObject loading, UITexture photoTexture, int photoW, int photoH)
	{
		float width = mTex.width;
		float height = mTex.height;

		// Fits the longer side to the box: a 200x100 photo in a 100x100 box becomes 100x50, and a
		// 100x150 one becomes about 66.7x100. Square photos take the height branch.
		if (width / height > 1f)
		{
			height *= photoW / width;
			width = photoW;
		}
		else
		{
			width *= photoH / height;
			height = photoH;
		}

		photoTexture.mainTexture = mTex;
		photoTexture.MakePixelPerfect ();
		photoTexture.color = Color.white;
		photoTexture.transform.localScale = new Vector2 (width, height);
		NGUITools.SetActive (loading, false);
	}

	public override string ToString()
	{
		return string.Format("Uid: {0}, Name: {1}, Photo: {2}", uid, name, photo);
	}
}
