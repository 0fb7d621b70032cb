using System.Collections;
using UnityEngine;

/// <summary>
/// Fetches the newest version's text from url; VerSionControl shows the update panel when that
/// text does not hold this build's version.
/// </summary>
public class httptest : MonoBehaviour
{
    public static httptest m_httptest = null;

    public string url;
    public string version;
    public GameObject updatePanel;
    public string mystring = "";

    void Awake()
    {
        m_httptest = this;
    }

    IEnumerator Start()
    {
        if (string.IsNullOrEmpty(url)) yield break;
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            mystring = www.text;
        }
    }

    public void VerSionControl()
    {
        if (!mystring.Contains(version))
        {
            updatePanel.SetActive(true);
        }
    }
}
