/*
 * Asks the player once for ad consent, stores the answer in PlayerPrefs and starts ConsoliAds with
 * it. OnEnable keeps the screen visible until a choice is stored; after that it hides the screen
 * and passes the stored choice to ConsoliAds. Ok and No store the choice and hide the screen, and
 * OnDisable then schedules scene 1.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UserConsent : MonoBehaviour
{
	public StudioPrivacyPolicy Policy;
	private void OnEnable()
	{
		// GetInt returns 0 for a missing key, so a first launch shows the screen.
		if (PlayerPrefs.GetInt("UserConsent") == 0)
		{
			base.gameObject.SetActive(true);
			return;
		}
		base.gameObject.SetActive(false);
		// NoAdsAllow is 1 only after No, which passes false to initialize.
		if (PlayerPrefs.GetInt("NoAdsAllow") == 1)
		{
			ConsoliAds.Instance.initialize(false);
			return;
		}
		ConsoliAds.Instance.initialize(true);
	}
	private void OnDisable()
	{
		// The delay comes from LoadingWaitTime, limited to 0–10 seconds in the Inspector.
		base.Invoke("LoadMainScene", this.LoadingWaitTime);
	}
	private void LoadMainScene()
	{
		SceneManager.LoadScene(1);
	}
	private void OpenLinks(StudioPrivacyPolicy _policy)
	{
		string text = "";
		// A policy not listed here leaves text empty.
		switch (_policy)
		{
		case StudioPrivacyPolicy.Wacky:
			text = "http://www.studio-one.example/privacypolicy.html";
			break;
		case StudioPrivacyPolicy.PriveNex:
			text = "http://www.studio-two.example/privacypolicy.html";
			break;
		case StudioPrivacyPolicy.Prism:
			text = "http://www.studio-three.example/privacypolicy.html";
			break;
		case StudioPrivacyPolicy.Ios:
			text = "http://www.studio-four.example/privacypolicy.html";
			break;
		case StudioPrivacyPolicy.Melvinex:
			text = "https://docs.google.com/document/d/DOCUMENT_ID/edit";
			break;
		}
		PluginsInitialization.designAnalytics("UI_Navigation : GDPR_Consent_Screen : PrivacyPolicyClick");
		Application.OpenURL(text);
	}
	public void PrivacyPolicy()
	{
		this.OpenLinks(this.Policy);
	}
	/// <summary>
	/// Saves UserConsent 1 and NoAdsAllow 0, so later launches skip the screen and pass true.
	/// </summary>
	public void Ok()
	{
		PluginsInitialization.isConsent = true;
		ConsoliAds.Instance.initialize(true);
		base.gameObject.SetActive(false);
		PlayerPrefs.SetInt("UserConsent", 1);
		PlayerPrefs.SetInt("NoAdsAllow", 0);
	}
	public void No()
	{
		PluginsInitialization.isConsent = true;
		ConsoliAds.Instance.initialize(false);
		base.gameObject.SetActive(false);
		PlayerPrefs.SetInt("UserConsent", 1);
		PlayerPrefs.SetInt("NoAdsAllow", 1);
	}
	[Range(0f, 10f)]
	public float LoadingWaitTime = 5f;
}
