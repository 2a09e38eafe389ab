using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Texts of the current language, read from Resources/Localization/&lt;lang&gt; (an XML list of keys).
/// </summary>
public class LocalizationManager
{
	private static LocalizationManager instance;

	private Dictionary<string, string> texts = new Dictionary<string, string>();

	public string Lang { get; private set; }

	/// <summary>Suffix of the language's resource folders (empty for English).</summary>
	public string LanguageId { get; private set; }

	public static LocalizationManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LocalizationManager("en");
			}
			return instance;
		}
	}

	private LocalizationManager(string lang)
	{
		Lang = lang;
		LanguageId = string.Empty;
		TextAsset data = Resources.Load("Localization/" + lang, typeof(TextAsset)) as TextAsset;
		if (data == null || data.text == string.Empty)
		{
			Debug.LogError("Localization " + lang + " missing");
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(data.text);
		LanguageId = doc.DocumentElement.GetAttribute("id");
		foreach (XmlElement key in doc.DocumentElement.GetElementsByTagName("Key"))
		{
			texts[key.GetAttribute("name")] = key.InnerText;
		}
	}

	/// <summary>The key's text; a key without text is shown as it is.</summary>
	public string GetKeyText(string key)
	{
		string text;
		if (texts.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	/// <summary>
	/// The fifteen names of the objects to find in a case of a hidden-object level (keys hog&lt;hog&gt;_case&lt;case&gt;_&lt;i&gt;).
	/// </summary>
	public string[] GetHogCaseNames(int hog, int caseIndex)
	{
		string[] names = new string[15];
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = GetKeyText("hog" + hog + "_case" + caseIndex + "_" + i);
		}
		return names;
	}

	public string GetPlayerLocalized()
	{
		return GetKeyText("player");
	}

	public string GetJournalPagesFolderName()
	{
		return "JournalPages" + LanguageId;
	}
}
