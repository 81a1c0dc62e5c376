/*
 * Stateless helpers; every method depends only on its arguments, except Encrypt, which also uses
 * CHAVE.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class HTRUtils {
	
	// Placeholder: the real secret is not kept in the code.
	private const string CHAVE = "YOUR_ENCRYPTION_SECRET";
	
	/// <summary>
	/// Truncates rather than rounds: t = 75.437 gives 1 minute, 15 seconds and floor(43.7) = 43
	/// hundredths, so "1:15.43". Seconds and hundredths are padded to two digits; minutes are not.
	/// </summary>
	public static string FmtTime(float t){
		int intTime = Mathf.FloorToInt(t);
		int minutes = intTime / 60;
		int seconds = intTime % 60;

		int fraction = Mathf.FloorToInt((t - intTime)*100);

		string strSeconds = (seconds < 10?"0":"") + seconds.ToString();
		string strFraction = (fraction < 10?"0":"") + fraction.ToString();
		return minutes+":"+strSeconds+"."+strFraction;
	}
	
	public static string Md5Sum(string texto){
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(texto));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}
	
	// AES with a key made from the secret, Base64 out.
	public static string Encrypt(string texto){
		// AES-256 uses the SHA-256 of CHAVE as the key and that key's MD5 as the CBC IV. Both are
		// fixed, so equal texts always give equal output.
		byte[] segredo = SHA256.HashData(Encoding.UTF8.GetBytes(CHAVE));
		using(Aes aes = Aes.Create()){
			aes.Key = segredo;
			byte[] cifrado = aes.EncryptCbc(Encoding.UTF8.GetBytes(texto), MD5.HashData(segredo));
			return Convert.ToBase64String(cifrado);
		}
	}
	
	public static uint BitRotateRight(uint valor, int count){
		return (valor >> count) | (valor << (32 - count));
	}
	
	public static uint BitRotateLeft(uint valor, int count){
		return (valor << count) | (valor >> (32 - count));
	}
}
