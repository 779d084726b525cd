using System.Globalization;
using UnityEngine;

/// <summary>
/// One balance (coins or diamonds), kept encrypted in PlayerPrefs under its key and loaded when
/// it is created. Every change is kept and shown in the header; save also writes the prefs to disk at once.
/// </summary>
public class CashFlow {

	public delegate void Delegate_SpendCashCallback(bool ok);

	string key;
	float balance;

	public CashFlow(string _key) {
		key = _key;
		balance = float.Parse(PlayerPrefsEncrypted.GetString(key, "0"), CultureInfo.InvariantCulture);
	}

	public float Get() {
		return balance;
	}

	public void awardCash(float amount, bool save) {
		balance += amount;
		saveCash();
		if (save) {
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Deducts and saves only when the balance covers the amount; false otherwise.
	/// </summary>
	public bool spendCash(float amount) {
		if (balance < amount) {
			return false;
		}
		balance -= amount;
		saveCash();
		return true;
	}

	/// <summary>
	/// Same as spendCash(amount), then tells cb. A failed spend opens the "not enough" popup for
	/// this currency.
	/// </summary>
	public void spendCash(float amount, Delegate_SpendCashCallback cb) {
		bool ok = spendCash(amount);
		if (!ok) {
			God.instance.ui.uiPopups.uiNoCurrency.ShowPopup(this == God.diamonds);
		}
		if (cb != null) {
			cb(ok);
		}
	}

	public void resetCash() {
		balance = 0;
		saveCash();
	}

	void saveCash() {
		PlayerPrefsEncrypted.SetString(key, balance.ToString("R", CultureInfo.InvariantCulture));
		God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
	}
}
