// Stand-in for NGUI's Localization and UILocalize: strings come from the project's "English" string
// table (lines "KEY = value"); a missing key is given back as it is.
using UnityEngine;
using System.Collections.Generic;

public static class Localization {
	private static Dictionary<string, string> sStrings;

	public static string Localize(string key){
		if(sStrings == null){
			TextAsset table = Resources.Load("English") as TextAsset;
			if(table == null){
				return key;
			}
			sStrings = new Dictionary<string, string>();
			foreach(string line in table.text.Split('\n')){
				int split = line.IndexOf('=');
				if(split > 0){
					sStrings[line.Substring(0, split).Trim()] = line.Substring(split+1).Trim();
				}
			}
		}
		string value;
		return sStrings.TryGetValue(key, out value) ? value : key;
	}
}

/// <summary>
/// Puts the string of key on the label of its object.
/// </summary>
public class UILocalize : MonoBehaviour {
	public string key = string.Empty;

	public void Localize(){
		GetComponent<UILabel>().text = Localization.Localize(key);
	}
}
