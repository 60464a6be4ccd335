/*
 * Loads the privacy_policy XML text asset from Resources without blocking and copies its link,
 * body text and email into the UI texts. Start hides the panel before the load begins. The link
 * and email used by GoToSitePrivacyPolicy and GoToEmail stay empty until the coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyLoader : MonoBehaviour
{

    public static PrivacyPolicyLoader instance;

    public CanvasGroup privacyPanel;

    public Text privacyPolicyTitleText;
    public Text privacyPolicyText;
    public Text privacyPolicyLink;
    public Text privacyPolicyEmail;

    public GameObject contentHolder;

    private string textPrivacyPolicy = string.Empty;
    private string linkPrivacyPolicy = string.Empty;
    private string emailPrivacyPolicy = string.Empty;

    void Awake()
    {
        if (instance != null)
            Destroy(gameObject);

        instance = this;
    }
    void Start()
    {
        DisablePanel();
        privacyPolicyTitleText.text = "Privacy Policy";

        StartCoroutine(LoadPrivacy());
    }
    IEnumerator LoadPrivacy()
    {
        // Polled once a frame, so the menu keeps running while the asset loads.
        ResourceRequest rr = Resources.LoadAsync<TextAsset>("privacy_policy");
        while (!rr.isDone)
        {
            yield return null;
        }
        TextAsset asset = rr.asset as TextAsset;

        XElement root = XElement.Parse(asset.ToString());

        IEnumerable<XElement> strings = root.Elements("string");

        // Each string element needs a name attribute, or reading its Value throws; elements with
        // other names are ignored.
        foreach (XElement item in strings)
        {

            if (item.Attribute("name").Value == "privacy_policy_link_text")
            {
                linkPrivacyPolicy = item.Element("a").Value;
            }
            if (item.Attribute("name").Value == "name_of_account")
            {
                // Account name and body are appended in document order, so the account name comes
                // first only if it comes first in the file.
                textPrivacyPolicy += item.Value;
            }
            if (item.Attribute("name").Value == "privacy_policy_body_text")
            {
                textPrivacyPolicy += item.Value;
            }
            if (item.Attribute("name").Value == "email")
            {
                emailPrivacyPolicy += item.Value;
            }
        }

        privacyPolicyLink.text = linkPrivacyPolicy;
        privacyPolicyText.supportRichText = true;
        privacyPolicyText.text = textPrivacyPolicy;
        privacyPolicyEmail.text = emailPrivacyPolicy;

        // Switches the holder off and on twice, a frame apart, and ends with it active.
        contentHolder.SetActive(false);
        yield return null;
        contentHolder.SetActive(true);
        yield return null;
        contentHolder.SetActive(false);
        yield return null;
        contentHolder.SetActive(true);
    }

    public void DisablePanel()
    {
        // Hidden by alpha and raycast blocking rather than SetActive, so the panel stays active
        // while invisible and unclickable.
        privacyPanel.alpha = 0f;
        privacyPanel.blocksRaycasts = false;
        privacyPanel.interactable = false;
    }
    public void EnablePanel()
    {
        privacyPanel.alpha = 1f;
        privacyPanel.blocksRaycasts = true;
        privacyPanel.interactable = true;
    }

    public void GoToSitePrivacyPolicy()
    {
        Application.OpenURL(linkPrivacyPolicy);
    }

    public void GoToEmail()
    {
        Application.OpenURL("mailto:" + emailPrivacyPolicy);
    }
}
