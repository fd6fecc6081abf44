/*
 * Loads the account password policy from UMAPILib.PasswordPolicy and the trusted-connection flag
 * from the BLEUMAPISetting singleton into paired checkbox and value controls, then writes back
 * only what the user changed. OnSelectItem fills the controls and caches each loaded value in a
 * field. OnAction later compares every control-derived value against its cached field, assigns the
 * policy property only on a difference, and adds an audit info entry for that change. OnSelectItem
 * must therefore run before OnAction. The CheckedChanged and SelectedIndexChanged handlers keep
 * each value control enabled only while its checkbox (and, for the lockout period, the unit
 * choice) allows input.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.UMAPI;

namespace fenvatec.ActionWindow
{
	public partial class frmActionWindowUMAPIUpdateSetting :  frmActionWindow
	{
		/// <summary>
		/// Snapshot of the policy as read in OnSelectItem; OnAction compares against these to
		/// decide whether to write and audit. A count of 0 or a period of TimeSpan.MinValue is how
		/// the policy marks a rule as switched off.
		/// </summary>
		System.TimeSpan AccountsPasswordValidityPeriod;
		string AccountsDefaultPassword;
		int AccountsLockoutAfterAttemtsCount;
		System.TimeSpan AccountsLockoutPeriod;
		int AccountsMinPasswordLength;
		int AccountsMinCapLettersInPassword;
		int AccountsMinDigitsInPassword;
		System.TimeSpan AccountsDefaultPasswordValidityPeriod;
		int AccountsCheckPasswordsHistoryLength;
		bool AccountsCheckPasswordsDifferFromUserName;
		public frmActionWindowUMAPIUpdateSetting()
		{
			InitializeComponent();
		}
		#region(Private)

		/// <summary>
		/// The item argument is not read; all state comes from the policy and the settings
		/// singleton. Each count rule ticks its checkbox only when the stored value is above 0,
		/// otherwise the checkbox stays as the designer left it and the number keeps its designer
		/// default.
		/// </summary>
		protected override void OnSelectItem( IBLEItem item )
		{
			BLEUMAPISetting bleUMAPISetting = BLEUMAPISetting.GetInstance();
			radioButtonTrustedConnection.Checked = bleUMAPISetting.TrustedConnection;
			// Kept as the exact inverse of the trusted flag so the two radio buttons always
			// reflect one stored boolean.
			radioButtonPasswordRequired.Checked = !bleUMAPISetting.TrustedConnection;

			AccountsMinDigitsInPassword = UMAPILib.PasswordPolicy.AccountsMinDigitsInPassword;
			if(0 < AccountsMinDigitsInPassword)
			{
				numericUpDownPassMinDigitsCount.Value = AccountsMinDigitsInPassword;
				checkBoxPassMinDigitsCount.Checked = true;
			}

			AccountsMinCapLettersInPassword = UMAPILib.PasswordPolicy.AccountsMinCapLettersInPassword;
			if(0 < AccountsMinCapLettersInPassword)
			{
				numericUpDownPassMinCapsCount.Value = AccountsMinCapLettersInPassword;
				checkBoxPassMinCapsCount.Checked = true;
			}

			AccountsMinPasswordLength = UMAPILib.PasswordPolicy.AccountsMinPasswordLength;
			if(0 < AccountsMinPasswordLength)
			{
				numericUpDownPassMinLength.Value = AccountsMinPasswordLength;
				checkBoxPassMinLength.Checked = true;
			}

			AccountsCheckPasswordsHistoryLength = UMAPILib.PasswordPolicy.AccountsCheckPasswordsHistoryLength;
			if(0 < AccountsCheckPasswordsHistoryLength)
			{
				numericUpDownPassHistoryLength.Value = AccountsCheckPasswordsHistoryLength;
				checkBoxPassHistoryLength.Checked = true;
			}

			// Unlike the count rules, this boolean maps straight to the checkbox with no default
			// to fall back on.
			AccountsCheckPasswordsDifferFromUserName = UMAPILib.PasswordPolicy.AccountsCheckPasswordsDifferFromUserName;
			checkBoxPasswordNotEqualUserName.Checked = AccountsCheckPasswordsDifferFromUserName;

			AccountsLockoutPeriod = UMAPILib.PasswordPolicy.AccountsLockoutPeriod;
			// TimeSpan.MinValue is the smallest TimeSpan, so this test is true for any stored
			// period except the "off" marker.
			if(System.TimeSpan.MinValue < AccountsLockoutPeriod )
			{
				decimal decimalNumericValue = decimal.MinusOne;
				// MaxValue is shown as the fifth unit entry; decimalNumericValue stays at -1 so
				// the number box is left untouched.
				if(System.TimeSpan.MaxValue == AccountsLockoutPeriod)
				{
					comboBoxLockAccountPeriod.SelectedIndex = 4;
				}
				else
					if(AccountsLockoutPeriod.TotalDays == (int)AccountsLockoutPeriod.TotalDays)
				{
					decimalNumericValue = (decimal)AccountsLockoutPeriod.TotalDays;
					comboBoxLockAccountPeriod.SelectedIndex = 3;
				}
				else
					if(AccountsLockoutPeriod.TotalHours == (int)AccountsLockoutPeriod.TotalHours)
				{
					decimalNumericValue = (decimal)AccountsLockoutPeriod.TotalHours;
					comboBoxLockAccountPeriod.SelectedIndex = 2;
				}
				else
					if(AccountsLockoutPeriod.TotalMinutes == (int)AccountsLockoutPeriod.TotalMinutes)
				{
					decimalNumericValue = (decimal)AccountsLockoutPeriod.TotalMinutes;
					comboBoxLockAccountPeriod.SelectedIndex = 1;
				}
				else
				{
					decimalNumericValue = (decimal)AccountsLockoutPeriod.TotalSeconds;
					comboBoxLockAccountPeriod.SelectedIndex = 0;
				}
				// Clamps into the control's range because setting NumericUpDown.Value outside
				// Minimum..Maximum throws. A zero-length period passes the day test with 0 and
				// ends up as 1 day after clamping to the Minimum of 1.
				if(decimal.MinusOne < decimalNumericValue)
				{
					if(numericUpDownLockAccountPeriod.Maximum < decimalNumericValue)
					{
						numericUpDownLockAccountPeriod.Value = numericUpDownLockAccountPeriod.Maximum;
					}
					else
						if(numericUpDownLockAccountPeriod.Minimum > decimalNumericValue)
					{
						numericUpDownLockAccountPeriod.Value = numericUpDownLockAccountPeriod.Minimum;
					}
					else
					{
						numericUpDownLockAccountPeriod.Value = decimalNumericValue;
					}
				}
			}
			else
			{
				// With no lockout period stored, the controls show 1 minute as a starting value.
				numericUpDownLockAccountPeriod.Value = decimal.One;
				comboBoxLockAccountPeriod.SelectedIndex = 1;
			}

			AccountsLockoutAfterAttemtsCount = UMAPILib.PasswordPolicy.AccountsLockoutAfterAttemtsCount;
			if(0 < AccountsLockoutAfterAttemtsCount)
			{
				numericUpDownLockAccountAfterNTries.Value = AccountsLockoutAfterAttemtsCount;
				checkBoxLockAccountAfterNTries.Checked = true;
			}

			AccountsDefaultPassword = UMAPILib.PasswordPolicy.AccountsDefaultPassword;
			// The validity period for the default password is read from the policy only inside
			// this branch, so when the stored password is empty the cached period field keeps its
			// default value; OnAction allows for this.
			if(0 < AccountsDefaultPassword.Length)
			{
				textBoxDefaultPassword.Text = AccountsDefaultPassword;
				textBoxDefaultPasswordConfirmation.Text = AccountsDefaultPassword;
				checkBoxDefaultPassword.Checked = true;

				AccountsDefaultPasswordValidityPeriod = UMAPILib.PasswordPolicy.AccountsDefaultPasswordValidityPeriod;
				if(System.TimeSpan.MinValue < AccountsDefaultPasswordValidityPeriod)
				{
					decimal decimalNumericValue = decimal.MinusOne;
					// Only the Days component is used, so any hours are dropped. 14 days shows as
					// 2 with index 1 (weeks); 10 days shows as 10 with index 0 (days); 0 days
					// shows as 0 weeks and is clamped to 1.
					if(0 == AccountsDefaultPasswordValidityPeriod.Days % 7)
					{
						decimalNumericValue = (decimal)(AccountsDefaultPasswordValidityPeriod.Days / 7);
						comboBoxDefaultPasswordValidityPeriod.SelectedIndex = 1;
					}
					else
					{
						decimalNumericValue = (decimal)AccountsDefaultPasswordValidityPeriod.Days;
						comboBoxDefaultPasswordValidityPeriod.SelectedIndex = 0;
					}
					if(decimal.MinusOne < decimalNumericValue)
					{
						if(numericUpDownDefaultPasswordValidityPeriod.Maximum < decimalNumericValue)
						{
							numericUpDownDefaultPasswordValidityPeriod.Value = numericUpDownDefaultPasswordValidityPeriod.Maximum;
						}
						else
							if(numericUpDownDefaultPasswordValidityPeriod.Minimum > decimalNumericValue)
						{
							numericUpDownDefaultPasswordValidityPeriod.Value = numericUpDownDefaultPasswordValidityPeriod.Minimum;
						}
						else
						{
							numericUpDownDefaultPasswordValidityPeriod.Value = decimalNumericValue;
						}
					}
					checkBoxDefaultPasswordValidityPeriod.Checked = true;
				}
				else
				{
					// Fallback of 6 days when no validity period is stored, leaving its checkbox
					// unticked.
					numericUpDownDefaultPasswordValidityPeriod.Value = (decimal)6;
					comboBoxDefaultPasswordValidityPeriod.SelectedIndex = 0;
				}
			}
			else
			{
				numericUpDownDefaultPasswordValidityPeriod.Value = (decimal)6;
				comboBoxDefaultPasswordValidityPeriod.SelectedIndex = 0;
			}

			AccountsPasswordValidityPeriod = UMAPILib.PasswordPolicy.AccountsPasswordValidityPeriod;
			if(System.TimeSpan.MinValue < AccountsPasswordValidityPeriod)
			{
				decimal decimalNumericValue = decimal.MinusOne;
				// Same week-or-day split as above: 28 days becomes 4 weeks, 30 days stays 30 days.
				if(0 == AccountsPasswordValidityPeriod.Days % 7)
				{
					decimalNumericValue = (decimal)(AccountsPasswordValidityPeriod.Days / 7);
					comboBoxPasswordValidityPeriod.SelectedIndex = 1;
				}
				else
				{
					decimalNumericValue = (decimal)AccountsPasswordValidityPeriod.Days;
					comboBoxPasswordValidityPeriod.SelectedIndex = 0;
				}
				if(decimal.MinusOne < decimalNumericValue)
				{
					if(numericUpDownPasswordValidityPeriod.Maximum < decimalNumericValue)
					{
						numericUpDownPasswordValidityPeriod.Value = numericUpDownPasswordValidityPeriod.Maximum;
					}
					else
						if(numericUpDownPasswordValidityPeriod.Minimum > decimalNumericValue)
					{
						numericUpDownPasswordValidityPeriod.Value = numericUpDownPasswordValidityPeriod.Minimum;
					}
					else
					{
						numericUpDownPasswordValidityPeriod.Value = decimalNumericValue;
					}
				}
				checkBoxPasswordValidityPeriod.Checked = true;
			}
			else
			{
				// With no stored password lifetime the controls start at 4 weeks, unticked.
				numericUpDownPasswordValidityPeriod.Value = (decimal)4;
				comboBoxPasswordValidityPeriod.SelectedIndex = 1;
			}
		}

		/// <summary>
		/// Returns false, with nothing written, when the default password and its confirmation
		/// differ; otherwise applies each setting block in turn and returns true. Each block builds
		/// its audit text first so the catch can log it, and rethrows after logging; settings
		/// written by earlier blocks stay written when a later block throws.
		/// </summary>
		protected override bool OnAction( IBLEItem currentItem )
		{
			ResourceManager resourceManager = new ResourceManager();
			// Проверка корректности введенного пароля
			if(checkBoxDefaultPassword.Checked && textBoxDefaultPassword.Text != textBoxDefaultPasswordConfirmation.Text)
			{
				string msg_header = resourceManager.GetString("error");
				string msg_text = resourceManager.GetString("msg_wrong_password");

				System.Windows.Forms.MessageBox.Show(
					this,
					msg_text,
					msg_header,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Asterisk);

				return false;
			}

			BLEUMAPISetting bleUMAPISetting = BLEUMAPISetting.GetInstance();

			string msg = "";
			try
			{
				// The resource key gets a "True" or "False" suffix from bool.ToString, so enabled
				// and disabled rules use different message templates; the number is formatted in
				// even when the rule is off.
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					string.Format(resourceManager.GetString(string.Format("UMAPISetting.AccountsMinDigitsInPassword.{0}", checkBoxPassMinDigitsCount.Checked.ToString())),
					numericUpDownPassMinDigitsCount.Value.ToString()));

				// An unticked checkbox stores 0, which OnSelectItem reads back as the rule being
				// off.
				int newAccountsMinDigitsInPassword = checkBoxPassMinDigitsCount.Checked ? (int)numericUpDownPassMinDigitsCount.Value : 0;
				if(AccountsMinDigitsInPassword != newAccountsMinDigitsInPassword)
				{
					UMAPILib.PasswordPolicy.AccountsMinDigitsInPassword = newAccountsMinDigitsInPassword;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}

			try
			{
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					string.Format(resourceManager.GetString(string.Format("UMAPISetting.AccountsMinCapLettersInPassword.{0}", checkBoxPassMinCapsCount.Checked.ToString())),
					numericUpDownPassMinCapsCount.Value.ToString()));

				int newAccountsMinCapLettersInPassword = checkBoxPassMinCapsCount.Checked ? (int)numericUpDownPassMinCapsCount.Value : 0;
				if(AccountsMinCapLettersInPassword != newAccountsMinCapLettersInPassword)
				{
					UMAPILib.PasswordPolicy.AccountsMinCapLettersInPassword = newAccountsMinCapLettersInPassword;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}

			try
			{
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					string.Format(resourceManager.GetString(string.Format("UMAPISetting.AccountsMinPasswordLength.{0}", checkBoxPassMinLength.Checked.ToString())),
					numericUpDownPassMinLength.Value.ToString()));

				int newAccountsMinPasswordLength = checkBoxPassMinLength.Checked ? (int)numericUpDownPassMinLength.Value : 0;
				if(AccountsMinPasswordLength != newAccountsMinPasswordLength)
				{
					UMAPILib.PasswordPolicy.AccountsMinPasswordLength = newAccountsMinPasswordLength;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}

			try
			{
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					string.Format(resourceManager.GetString(string.Format("UMAPISetting.AccountsCheckPasswordsHistoryLength.{0}", checkBoxPassHistoryLength.Checked.ToString())),
					numericUpDownPassHistoryLength.Value.ToString()));

				int newAccountsCheckPasswordsHistoryLength = checkBoxPassHistoryLength.Checked ? (int)numericUpDownPassHistoryLength.Value : 0;
				if(AccountsCheckPasswordsHistoryLength != newAccountsCheckPasswordsHistoryLength)
				{
					UMAPILib.PasswordPolicy.AccountsCheckPasswordsHistoryLength = newAccountsCheckPasswordsHistoryLength;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}

			try
			{
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					resourceManager.GetString(string.Format("UMAPISetting.AccountsCheckPasswordsDifferFromUserName.{0}", checkBoxPasswordNotEqualUserName.Checked.ToString())));

				// The checkbox value is written directly; no zero or MinValue mapping applies to
				// this rule.
				if(AccountsCheckPasswordsDifferFromUserName != checkBoxPasswordNotEqualUserName.Checked)
				{
					UMAPILib.PasswordPolicy.AccountsCheckPasswordsDifferFromUserName = checkBoxPasswordNotEqualUserName.Checked;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}
			
			try
			{
				// An unticked checkbox or an empty confirmation both store the empty string, which
				// OnSelectItem treats as no default password.
				string newAccountsDefaultPassword = checkBoxDefaultPassword.Checked && 0 < textBoxDefaultPasswordConfirmation.Text.Length ? textBoxDefaultPasswordConfirmation.Text : "";

				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					resourceManager.GetString(string.Format("UMAPISetting.AccountsDefaultPassword.{0}", (checkBoxDefaultPassword.Checked && 0 < textBoxDefaultPasswordConfirmation.Text.Length).ToString())));

				if(AccountsDefaultPassword != newAccountsDefaultPassword)
				{
					UMAPILib.PasswordPolicy.AccountsDefaultPassword = newAccountsDefaultPassword;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}

				// The validity period is only saved while a default password will exist; clearing
				// the password leaves the stored period unchanged.
				if(0 < newAccountsDefaultPassword.Length)
				{
					msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
						string.Format(resourceManager.GetString(string.Format("UMAPISetting.AccountsDefaultPasswordValidityPeriod.{0}", checkBoxDefaultPasswordValidityPeriod.Checked.ToString())),
						numericUpDownDefaultPasswordValidityPeriod.Value.ToString(),
						comboBoxDefaultPasswordValidityPeriod.Text));

					// MinValue remains the result when the checkbox is unticked or when no unit is
					// selected (SelectedIndex -1 matches no case). Weeks are converted as value
					// times 7, so 3 weeks becomes 21 days.
					System.TimeSpan newAccountsDefaultPasswordValidityPeriod = System.TimeSpan.MinValue;
					if(checkBoxDefaultPasswordValidityPeriod.Checked)
					{
						switch(comboBoxDefaultPasswordValidityPeriod.SelectedIndex)
						{
							case 0:
							{
								newAccountsDefaultPasswordValidityPeriod = new System.TimeSpan((int)numericUpDownDefaultPasswordValidityPeriod.Value, 0, 0, 0);
								break;
							}
							case 1:
							{
								newAccountsDefaultPasswordValidityPeriod = new System.TimeSpan((int)numericUpDownDefaultPasswordValidityPeriod.Value * 7, 0, 0, 0);
								break;
							}
						}
					}

					// When the cached password was empty, the cached period was never loaded in
					// OnSelectItem, so the period is written unconditionally instead of trusting
					// that comparison.
					if(0 == AccountsDefaultPassword.Length || AccountsDefaultPasswordValidityPeriod != newAccountsDefaultPasswordValidityPeriod)
					{
						UMAPILib.PasswordPolicy.AccountsDefaultPasswordValidityPeriod = newAccountsDefaultPasswordValidityPeriod;
						GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
					}
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}

			try
			{
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					string.Format(resourceManager.GetString(string.Format("UMAPISetting.AccountsLockoutAfterAttemtsCount.{0}", checkBoxLockAccountAfterNTries.Checked.ToString())),
					numericUpDownLockAccountAfterNTries.Value.ToString()));

				// The lockout period is only computed and saved while lockout is ticked; unticking
				// stores an attempt count of 0 and leaves the stored period as it was.
				int newAccountsLockoutAfterAttemtsCount;
				System.TimeSpan newAccountsLockoutPeriod = System.TimeSpan.MinValue;

				if(checkBoxLockAccountAfterNTries.Checked)
				{
					newAccountsLockoutAfterAttemtsCount = (int)numericUpDownLockAccountAfterNTries.Value;

					// For the unlimited choice the number is left out of the audit text, since the
					// number box is disabled and carries no meaning then.
					string msgLockoutPeriod = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
						string.Format(resourceManager.GetString("UMAPISetting.AccountsLockoutPeriod"),
							4 == comboBoxLockAccountPeriod.SelectedIndex ? "" : numericUpDownLockAccountPeriod.Value.ToString(),
							comboBoxLockAccountPeriod.Text));
					try
					{
						// The selected index is the unit chosen in OnSelectItem: for example index
						// 2 with a value of 3 builds TimeSpan(0, 3, 0, 0), three hours. Index 4
						// maps back to MaxValue.
						switch(comboBoxLockAccountPeriod.SelectedIndex)
						{
							case 0:		// Seconds
							{
								newAccountsLockoutPeriod = new System.TimeSpan(0, 0, 0, (int)numericUpDownLockAccountPeriod.Value);
								break;
							}
							case 1:		// Minutes
							{
								newAccountsLockoutPeriod = new System.TimeSpan(0, 0, (int)numericUpDownLockAccountPeriod.Value, 0);
								break;
							}
							case 2:		// Hours
							{
								newAccountsLockoutPeriod = new System.TimeSpan(0, (int)numericUpDownLockAccountPeriod.Value, 0, 0);
								break;
							}
							case 3:		// Days
							{
								newAccountsLockoutPeriod = new System.TimeSpan((int)numericUpDownLockAccountPeriod.Value, 0, 0, 0);
								break;
							}
							case 4:		// Infinite
							{
								newAccountsLockoutPeriod = System.TimeSpan.MaxValue;
								break;
							}
						}

						// Own try block so a failure here is logged with the period message rather
						// than the attempt-count message before being rethrown to the outer catch,
						// which logs again.
						if(AccountsLockoutPeriod != newAccountsLockoutPeriod)
						{
							UMAPILib.PasswordPolicy.AccountsLockoutPeriod = newAccountsLockoutPeriod;
							GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msgLockoutPeriod);
						}
					}
					catch(Exception ex)
					{
						GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msgLockoutPeriod, ex.Message));
						throw ex;
					}
				}
				else
				{
					newAccountsLockoutAfterAttemtsCount = 0;
				}

				// The period is saved before the attempt count, so a failure while saving the
				// period leaves the count unchanged.
				if(AccountsLockoutAfterAttemtsCount != newAccountsLockoutAfterAttemtsCount)
				{
					UMAPILib.PasswordPolicy.AccountsLockoutAfterAttemtsCount = newAccountsLockoutAfterAttemtsCount;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}

			try
			{
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					string.Format(resourceManager.GetString(string.Format("UMAPISetting.AccountsPasswordValidityPeriod.{0}", checkBoxPasswordValidityPeriod.Checked.ToString())),
					numericUpDownPasswordValidityPeriod.Value.ToString(),
					comboBoxPasswordValidityPeriod.Text));

				System.TimeSpan newAccountsPasswordValidityPeriod = System.TimeSpan.MinValue;

				// Mirrors the default-password period: days as entered, weeks times 7, MinValue
				// when off. The largest week value, 99999 × 7 = 699993 days, still fits in a
				// TimeSpan.
				if(checkBoxPasswordValidityPeriod.Checked)
				{
					switch(comboBoxPasswordValidityPeriod.SelectedIndex)
					{
						case 0:
						{
							newAccountsPasswordValidityPeriod = new System.TimeSpan((int)numericUpDownPasswordValidityPeriod.Value, 0, 0, 0);
							break;
						}
						case 1:
						{
							newAccountsPasswordValidityPeriod = new System.TimeSpan((int)numericUpDownPasswordValidityPeriod.Value * 7, 0, 0, 0);
							break;
						}
					}
				}
				else
				{
					newAccountsPasswordValidityPeriod = System.TimeSpan.MinValue;
				}

				if(AccountsPasswordValidityPeriod != newAccountsPasswordValidityPeriod)
				{
					UMAPILib.PasswordPolicy.AccountsPasswordValidityPeriod = newAccountsPasswordValidityPeriod;
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}

			try
			{
				msg = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettings"),
					resourceManager.GetString(string.Format("{0}.{1}", "UMAPISetting.TrustedConnection", radioButtonTrustedConnection.Checked.ToString())));

				// Update is called even when the radio choice is unchanged; the audit entry
				// depends on the flag read back after Update differing from the flag read before
				// it.
				bool bPreviousState = bleUMAPISetting.TrustedConnection;
				bleUMAPISetting.Update(radioButtonTrustedConnection.Checked);

				if(bleUMAPISetting.TrustedConnection != bPreviousState)
				{
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
				}
			}
			catch(Exception ex)
			{
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));
				throw ex;
			}
			return true;
		}
		#endregion

		
		#region(CheckBoxes)

		/// <summary>
		/// The designer wires each checkbox below to its handler, so ticking one enables the value
		/// control it governs.
		/// </summary>
		private void checkBoxPassMinDigitsCount_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownPassMinDigitsCount.Enabled = checkBoxPassMinDigitsCount.Checked;
			
		}

		private void checkBoxPassMinCapsCount_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownPassMinCapsCount.Enabled = checkBoxPassMinCapsCount.Checked;
		}

		private void checkBoxPassMinLength_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownPassMinLength.Enabled = checkBoxPassMinLength.Checked;
		}

		private void checkBoxPassHistoryLength_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownPassHistoryLength.Enabled = checkBoxPassHistoryLength.Checked;
		}

		/// <summary>
		/// Calls the text handler so the confirmation box follows the new checkbox state straight
		/// away. The period number and unit box need both the default-password checkbox and its own
		/// period checkbox to be ticked.
		/// </summary>
		private void checkBoxDefaultPassword_CheckedChanged(object sender, EventArgs e)
		{
			textBoxDefaultPassword.Enabled = checkBoxDefaultPassword.Checked;
			textBoxDefaultPassword_TextChanged(sender, e);
			checkBoxDefaultPasswordValidityPeriod.Enabled = checkBoxDefaultPassword.Checked;
			numericUpDownDefaultPasswordValidityPeriod.Enabled = checkBoxDefaultPassword.Checked && checkBoxDefaultPasswordValidityPeriod.Checked;
			comboBoxDefaultPasswordValidityPeriod.Enabled = checkBoxDefaultPassword.Checked && checkBoxDefaultPasswordValidityPeriod.Checked;
		}

		private void checkBoxPasswordValidityPeriod_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownPasswordValidityPeriod.Enabled = checkBoxPasswordValidityPeriod.Checked;
			comboBoxPasswordValidityPeriod.Enabled = checkBoxPasswordValidityPeriod.Checked;
		}

		private void checkBoxLockAccountAfterNTries_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownLockAccountAfterNTries.Enabled = checkBoxLockAccountAfterNTries.Checked;
			numericUpDownLockAccountPeriod.Enabled = checkBoxLockAccountAfterNTries.Checked;
			comboBoxLockAccountPeriod.Enabled = checkBoxLockAccountAfterNTries.Checked;
			comboBoxLockAccountPeriod_SelectedIndexChanged(sender, e);
		}

		#endregion


		#region(Controls)

		/// <summary>
		/// An empty password disables and clears the confirmation, so a stale confirmation can
		/// never be saved on its own in OnAction.
		/// </summary>
		private void textBoxDefaultPassword_TextChanged(object sender, EventArgs e)
		{
			if(0 < textBoxDefaultPassword.Text.Length)
			{
				textBoxDefaultPasswordConfirmation.Enabled = checkBoxDefaultPassword.Checked;
			}
			else
			{
				textBoxDefaultPasswordConfirmation.Enabled = false;
				textBoxDefaultPasswordConfirmation.Text = "";
			}
		}

		/// <summary>
		/// Index 4 is the unlimited unit, which needs no number; any other unit reopens the number
		/// box only while lockout is ticked.
		/// </summary>
		private void comboBoxLockAccountPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(4 == comboBoxLockAccountPeriod.SelectedIndex)
			{
				numericUpDownLockAccountPeriod.Enabled = false;
			}
			else
			{
				numericUpDownLockAccountPeriod.Enabled = checkBoxLockAccountAfterNTries.Checked;
			}
		}

		/// <summary>
		/// Wired by the designer to both the lockout-period and the password-validity number boxes,
		/// so it works on whichever control raised the event rather than a fixed field.
		/// </summary>
		private void numericUpDownPasswordValidityPeriod_ValueChanged(object sender, EventArgs e)
		{
			NumericUpDown numericUpDown = (NumericUpDown)sender;
			if(numericUpDown.Value > numericUpDown.Maximum)
			{
				numericUpDown.Value = numericUpDown.Maximum;
			}
		}

		/// <summary>
		/// Depends only on its own checkbox; the default-password checkbox handler is what combines
		/// both conditions.
		/// </summary>
		private void checkBoxDefaultPasswordValidityPeriod_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownDefaultPasswordValidityPeriod.Enabled = checkBoxDefaultPasswordValidityPeriod.Checked;
			comboBoxDefaultPasswordValidityPeriod.Enabled = checkBoxDefaultPasswordValidityPeriod.Checked;
		}

		#endregion
	}
}
