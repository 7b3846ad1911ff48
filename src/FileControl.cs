/*
 * Loads quiz questions and tips from a JSON text asset in Resources. It returns them by level in
 * the saved language. JsonUtility fills ListInfoQuestion, whose InfoQuestions field name must
 * match the JSON. Each entry holds its level id and text in two languages. The language is read
 * only in Awake, so a changed setting applies when the component next wakes.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InfoQuestion
{
	public int _id;
	public string _strQuestion;
	public string _strTips;

    public string _strQuestion2;
    public string _strTips2;
    
}
[System.Serializable]
public class ListInfoQuestion
{
	public List<InfoQuestion> InfoQuestions = new List<InfoQuestion>();
}
public class FileControl : MonoBehaviour
{
	public static FileControl Instance { get; set; }
	public ListInfoQuestion _listInfoQuestion = new ListInfoQuestion();
	private string s_File_Info_Object = "InfoQuestion";
    private int _idLanguage;

	void Awake()
	{
        _idLanguage = PlayerPrefs.GetInt(KeySave.KeyLanguage, 0);
		// The first instance becomes the shared one; later instances still load their own data but
		// are not reachable through Instance.
		if (Instance == null)
		{
			Instance = this;
		}
		LoadData();
	}
	public void LoadData()
	{
		TextAsset asset = Resources.Load(s_File_Info_Object) as TextAsset;
		// Without the asset the list stays empty, and both lookups return null for every level.
		if (asset != null)
		{
			_listInfoQuestion = JsonUtility.FromJson<ListInfoQuestion>(asset.text);
		}
	}
	public string GetQuestion(int level)
	{
		string s = null;
		// Uses the first entry whose _id matches; a level with no entry returns null.
		foreach (InfoQuestion info in _listInfoQuestion.InfoQuestions)
		{
			if (level == info._id)
			{
				// Language 0 picks the first field set; any other saved value picks the second.
				if(_idLanguage == 0)
				{
					s = info._strQuestion;
					break;
				}
                else
				{
					s = info._strQuestion2;
					break;
				}

			}
		}
		return s;
	}
	public string GetTips(int level)
	{
		string s = null;
		foreach (InfoQuestion info in _listInfoQuestion.InfoQuestions)
		{
			if (level == info._id)
			{
				if(_idLanguage == 0)
				{
					s = info._strTips;
					break;
				}
				else
				{
					s = info._strTips2;
					break;
				}

			}
		}
		return s;
	}

}
