using System;
using UnityEngine;

// An int[] kept in PlayerPrefs in a track's piece map text form: "1,4,10,2".
public class PlayerPrefsX {
	
	public static int[] ConvertStringtoIntArray(string texto){
		string[] partes = texto.Split(',');
		int[] valores = new int[partes.Length];
		for(int i = 0; i < partes.Length; i++){
			valores[i] = int.Parse(partes[i].Trim());
		}
		return valores;
	}
	
	public static void SetIntArray(string key, int[] valores){
		PlayerPrefs.SetString(key, string.Join(",", valores));
	}
	
	public static int[] GetIntArray(string key){
		return ConvertStringtoIntArray(PlayerPrefs.GetString(key));
	}
}
