using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Test : MonoBehaviour
{
    public static Test Instance;

    List<string> _forbiddenWords = new List<string>();

    string[] tempstr;
    public TextAsset txt;

    void Awake()
    {
        if (Instance == null) Instance = this;
    }
    void Start()
    {

        StartCoroutine("LoadWWW");
    }

    void Update()
    {
       
    }
    [System.Obsolete]
    IEnumerator LoadWWW()
    {
        WWW www;
        if (Application.platform == RuntimePlatform.Android)
        {
            www = new WWW(Application.streamingAssetsPath + "/forbidden.txt");
        }
        else
        {
            www = new WWW("file://" + Application.streamingAssetsPath + "/forbidden.txt");
        }
        yield return www;
        if (!www.Equals("") && !www.Equals(null))
        {
            // Splitting on both \r and \n turns each CRLF line ending into an empty entry, which
            // the loop skips.
            tempstr = www.text.Split('\r', '\n');
            _forbiddenWords.Clear();
            for (int i = 0; i < tempstr.Length; i++)
            {
                if (tempstr[i] != "")
                {
                    _forbiddenWords.Add(tempstr[i]);
                }
            }
        }
    }
    public bool CheckName(string t) {
       
        for (int i = 0; i < _forbiddenWords.Count; i++)
        {
            // string.Contains is a case-sensitive substring check, so a listed word matches
            // anywhere inside t.
            if (t.Contains(_forbiddenWords[i]))
            {
                return true;
            }
        }
        return false;
    }

}
