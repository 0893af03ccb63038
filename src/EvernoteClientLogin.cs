/*
 * A sign-in dialog. The caller first calls SuccessMakeFactory to connect. Pressing ログイン then
 * authenticates the typed user name and password through that factory. On success it keeps the
 * token and user and sets DialogResult to OK. A failed sign-in shows the error and leaves the
 * dialog open for another try. キャンセル closes it through the designer's Cancel result, and
 * AuthenticationToken stays null.
 */
using System;
using System.Windows.Forms;

using EvernoteSharp;
using Evernote.EDAM.Type;

namespace EvernoteUploader
{
    public partial class EvernoteClientLogin : Form
    {
        /// <summary>
        /// ログインできた時の認証トークン(できなければ null)
        /// </summary>
        public string AuthenticationToken { get; private set; }

        /// <summary>
        /// ログインしたユーザー
        /// </summary>
        public User User { get; private set; }

        /// <summary>
        /// ノートストアを作るファクトリ
        /// </summary>
        public StoreFactory SFactory { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EvernoteClientLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ファクトリを作る(Evernoteに接続できなければメッセージを出して false を返す)
        /// </summary>
        /// <returns>作れたかどうか</returns>
        public bool SuccessMakeFactory()
        {
            try
            {
                // btnLogin_Click signs in through SFactory, so a login click before this succeeds
                // throws inside its try and is reported as a failed login.
                SFactory = new StoreFactory();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Evernoteに接続できません。\r\n" + ex.Message);
                return false;
            }
            return true;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                User user;
                // Authenticate throws on an unknown user or a wrong password, so neither property
                // changes when sign-in is refused.
                AuthenticationToken = SFactory.Authenticate(textUserName.Text, textPassword.Text, out user);
                User = user;
            }
            catch (Exception ex)
            {
                // ログインできなければダイアログは閉じない
                MessageBox.Show("ログインに失敗しました。\r\n" + ex.Message);
                return;
            }
            // When the form is shown with ShowDialog, setting DialogResult closes it and
            // ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
