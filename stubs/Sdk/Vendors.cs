// Stand-in for the vendor SDKs: ads (always allowed, videos complete at once), analytics (Debug.Log), encrypted prefs, DES helper, Xsolla payments (never paid).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
public enum eIntervalType { Full_Resurt, R_Video_Coin, R_Video_Potion }
public class AdsIntervalManager
{
	public static AdsIntervalManager Instance { get; } = new AdsIntervalManager();
	public bool isItPossibleToShowAds(eIntervalType type) => true;
	public void PauseNow() { }
	public void RefreshAdsInterval(eIntervalType type) { }
}
public class CBAdsManager
{
	public static CBAdsManager Instance { get; } = new CBAdsManager();
	public void Show() => Debug.Log("CBAdsManager.Show");
}
public static class OneWayManager
{
	public static void ShowAds(string placementId, Action<string, string> onFinish) => onFinish(placementId, "COMPLETED");
}
public class DukeManager
{
	public static DukeManager Instance { get; } = new DukeManager();
	static void Log(string name, params object[] args) => Debug.Log("DukeManager." + name + "(" + string.Join(", ", args) + ")");
	public void Retention(string step) => Log("Retention", step);
	public void OPSFisrt(string step) => Log("OPSFisrt", step);
	public void CompleteStage(int map, int stage) => Log("CompleteStage", map, stage);
	public void CompleteMap(int map) => Log("CompleteMap", map);
	public void UpgradeItem() => Log("UpgradeItem");
	public void BuyCoin() => Log("BuyCoin");
	public void BuySilverPiece() => Log("BuySilverPiece");
	public void BuyDarkMark() => Log("BuyDarkMark");
	public void WatchRewardCoinVideo() => Log("WatchRewardCoinVideo");
	public void WatchRewardPotionVideo() => Log("WatchRewardPotionVideo");
	public void OnPurchase(string code, string accessToken, string sku, string packageSku, float price, int amount) => Log("OnPurchase", code, accessToken, sku, packageSku, price, amount);
}
public class TSEncrypt
{
	static DES Des(string key)
	{
		var d = DES.Create(); var k = new byte[8];
		byte[] b = Encoding.UTF8.GetBytes(key);
		Array.Copy(b, k, Math.Min(8, b.Length));
		d.Key = k; d.IV = k;
		return d;
	}
	public static string EncryptDES(string plainText, string key)
	{
		using var d = Des(key); byte[] b = Encoding.UTF8.GetBytes(plainText);
		return Convert.ToBase64String(d.CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
	}
	public static string DecryptDES(string cipherText, string key)
	{
		using var d = Des(key); byte[] b = Convert.FromBase64String(cipherText);
		return Encoding.UTF8.GetString(d.CreateDecryptor().TransformFinalBlock(b, 0, b.Length));
	}
}
public static class EncryptedPlayerPrefs
{
	const string Key = "KZprefs!";
	public static string GetString(string key)
	{
		string v = PlayerPrefs.GetString(key, "");
		return v == "" ? "" : TSEncrypt.DecryptDES(v, Key);
	}
	public static void SetString(string key, string value) => PlayerPrefs.SetString(key, TSEncrypt.EncryptDES(value, Key));
}
namespace Belbevio
{
	public delegate void XsollaResultHandler(string access_token, string status, string user_id, string invoice);
	public class XsollaTransaction { public string sku_; public bool complete_to_pay_; }
	public class XsollaVcPackage { public string sku_; public float price_; public int amount_; }
	public class XsollaConnector
	{
		public static XsollaConnector Instance { get; } = new XsollaConnector();
		public static int getSDKInt() => 21;
		public Dictionary<string, XsollaTransaction> transactions_ = new Dictionary<string, XsollaTransaction>();
		public Dictionary<string, XsollaVcPackage> vc_packages_ = new Dictionary<string, XsollaVcPackage>();
		public event XsollaResultHandler OnResult;
		XsollaConnector()
		{
			float[] price = { 0.99f, 2.99f, 9.99f, 49.99f, 99.99f };
			int[] amount = { 150, 464, 1605, 8475, 18150 };
			for (int i = 0; i < 5; i++)
			{
				string sku = "com.meldeto.knightzero.gem" + (i + 1);
				vc_packages_[sku] = new XsollaVcPackage { sku_ = sku, price_ = price[i], amount_ = amount[i] };
			}
		}
		void Result(string sku, string status)
		{
			string token = Guid.NewGuid().ToString("N");
			transactions_[token] = new XsollaTransaction { sku_ = sku };
			OnResult?.Invoke(token, status, "standin-user", "invoice-" + transactions_.Count);
		}
		public void OpenPaymentVirtualCurrencyPackage(string sku) => Result(sku, "canceled");
		// tests only: the one way a payment is ever done
		public void MarkPaid(string sku) => Result(sku, "done");
	}
}
namespace MiniJSON { static class Imported { } }
namespace SimpleJSON { static class Imported { } }
