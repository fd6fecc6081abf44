/*
 * The dialog unlocks the OK link step by step through events. Editing the new password clears the
 * confirmation and enables it only when the new password is not empty. Entering the confirmation
 * runs the password policy against the user code read at load, and only a pass enables OK. OK then
 * checks that both entries match, calls ChangePassword on the current account and writes an info
 * or error entry to the system audit log. Cancel just closes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using fenvatec.Controls;
using UMAPILib;
using MibeVio.UMAPI;
using System.Resources;
using System.Reflection;

namespace GarteRia
{
    public partial class dlgUserChangePassword : Form
    {
        /// <summary>
        /// Set in Load from the current account name and passed to the policy check.
        /// </summary>
        public string UserCode = "";

        public dlgUserChangePassword()
        {
            InitializeComponent();

            // OK stays disabled until a passing policy check in the confirmation Enter handler
            // turns it on.
            linkLabelOK.Enabled = false;
        }

        private void dlgUserChangePassword_Load(object sender, EventArgs e)
        {
            UserCode = (string)BLEItemUMAPIYourAccount.GetInstance().Name;

            textBoxMandatoryNewPassword.TextChanged += textBoxMandatoryNewPassword_TextChanged;
            textBoxMandatoryNewPasswordConfirmed.Enter += textBoxMandatoryNewPasswordConfirmed_Enter;
        }

        private void textBoxMandatoryNewPassword_TextChanged(object sender, EventArgs e)
        {
            toolTip.Hide(textBoxMandatoryNewPasswordConfirmed);
            toolTip.RemoveAll();

            // Any edit cancels an earlier confirmation and policy result, so OK is disabled again.
            // For example, typing one character enables the confirmation box, and deleting it back
            // to empty disables the box again.
            textBoxMandatoryNewPasswordConfirmed.Text = "";

            textBoxMandatoryNewPasswordConfirmed.Enabled = 0 < textBoxMandatoryNewPassword.Text.Length;
            linkLabelOK.Enabled = false;
        }

        private void textBoxMandatoryNewPasswordConfirmed_Enter(object sender, EventArgs e)
        {
            string _message = "";
            // On failure ValidatePassword fills _message with the reason, which becomes the
            // balloon text.
            if (PasswordPolicy.ValidatePassword(textBoxMandatoryNewPassword.Text, UserCode, ref _message) == false)
            {
                linkLabelOK.Enabled = false;
                textBoxMandatoryNewPasswordConfirmed.Enabled = false;

                toolTip.IsBalloon = true;
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
                toolTip.ToolTipTitle = PasswordPolicy.MESSAGE_WARNING_PASSWORD_POLICY_FAILED;
                // The balloon is placed in the parent's coordinates just under the new password
                // box. The last argument is the display time in milliseconds.
                toolTip.Show(_message,
                    textBoxMandatoryNewPassword.Parent, 
                    textBoxMandatoryNewPassword.Location.X, 
                    textBoxMandatoryNewPassword.Location.Y + textBoxMandatoryNewPassword.PreferredSize.Height - textBoxMandatoryNewPassword.Margin.Top,
                    1000000000);
                toolTip.Show(_message,
                    textBoxMandatoryNewPassword.Parent, 
                    textBoxMandatoryNewPassword.Location.X, 
                    textBoxMandatoryNewPassword.Location.Y + textBoxMandatoryNewPassword.PreferredSize.Height - textBoxMandatoryNewPassword.Margin.Top,
                    1000000000);
                // Focus returns to the new password, and the confirmation stays disabled until the
                // next edit re-enables it.
                textBoxMandatoryNewPassword.Focus();
            }
            else
            {
                toolTip.Hide(textBoxMandatoryNewPassword);
                toolTip.RemoveAll();

                linkLabelOK.Enabled = true;
                textBoxMandatoryNewPasswordConfirmed.Enabled = true;
            }
        }

        private void linkLabelOK_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ResourceManager _resources = new ResourceManager(MethodBase.GetCurrentMethod().DeclaringType);
            BLEItemUMAPIYourAccount _user = BLEItemUMAPIYourAccount.GetInstance();

            // The policy was already checked on entering the confirmation, so only equality is
            // left to test. Clearing the new password fires TextChanged, which disables OK again.
            if (textBoxMandatoryNewPassword.Text != textBoxMandatoryNewPasswordConfirmed.Text)
            {
                string _caption = _resources.GetString("error");
                string _text = _resources.GetString("msg_wrong_password");
                MessageBox.Show(this, _text, _caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                textBoxMandatoryNewPassword.Text = "";
                textBoxMandatoryNewPasswordConfirmed.Text = "";
                textBoxMandatoryNewPassword.Focus();
                return;
            }
            
            // Built before the call so the success and failure log entries share the same text.
            string _auditText = string.Format(_resources.GetString("Audit.UMAPIUserChangedHisPassword"), _user.Name);
            try
            {
                _user.ChangePassword(textBoxMandatoryOldPassword.Text, textBoxMandatoryNewPassword.Text);

                LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(_auditText);
            }
            catch (UMAPIException ex)
            {
                MessageBox.Show(this, ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", _auditText, ex.Message));

                // Only a wrong old password is handled here: that box is cleared and the dialog
                // stays open. Any other service error is logged and then thrown on.
                if (System.Convert.ToInt32(UmapiEnums.ExceptionMessagesEnum.PASSWORD_MISMATCH) == (int)(UmapiEnums.ExceptionMessagesEnum)ex.Data["ErrorMessageCode"])
                {
                    textBoxMandatoryOldPassword.Text = "";
                    textBoxMandatoryOldPassword.Focus();
                    return;
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // Other failures are logged with the same audit text and passed on to the caller.
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", _auditText, ex.Message));

                throw ex;
            }

            // Reached only when ChangePassword did not throw. Setting this closes the modal dialog
            // with OK.
            DialogResult = DialogResult.OK;
        }

        private void linkLabelCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return Cancel.
            Close();
        }
    }
}
