/*
 * Starts the desktop application by loading wording from the language file and settings through
 * XmlCtrl, then setting the log level and this PC's address from those settings. It then shows the
 * account registration dialog until a password is stored, runs an optional login dialog, and
 * finally opens the main window. The static properties hold shared values for other code to read.
 */
namespace ZenviNia
{
    using System;
    using System.Net;
    using System.Windows.Forms;

    /// <summary>
    /// アプリケーションのメインクラスです。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// MainPCのIPアドレス（XMLのMainPCInfo/Ip）
        /// </summary>
        public static IPAddress MyIPAddr_IPAddress { get; set; }

        /// <summary>
        /// ネットワーク情報管理のリスト上のNICの番号
        /// </summary>
        public static int NicNo { get; set; }

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            LogCtrl logCtrl = new LogCtrl();
            WordingCtrl langFile = null;
            XmlCtrl xmlCtrl = null;
            bool startUp = true;
            try
            {
                // The constructor reports a missing language file by setting startUp to false.
                langFile = new WordingCtrl(ref startUp);
                if (startUp == false)
                {
                    MessageBox.Show("Could not find file 'Language.csv'");
                    return;
                }
                xmlCtrl = new XmlCtrl();
                // Runs after XmlCtrl loads, since the chosen language comes from the settings.
                langFile.SelectLanguage(xmlCtrl.GetLanguage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            // xmlCtrl is never null here, because every failure above returns.
            logCtrl.setLogLevel(xmlCtrl);

            // 送信側はメインPC：自身のアドレスはXMLのMainPCInfo/Ip
            MyIPAddr_IPAddress = IPAddress.Parse(xmlCtrl.GetMasterIp());

            // 初回起動時はユーザー情報を登録する
            while (xmlCtrl.GetLoginPassword() == "")
            {
                EntryAppAccountForm entryForm = new EntryAppAccountForm(logCtrl, langFile, xmlCtrl);
                if (entryForm.ShowDialog() == DialogResult.Cancel)
                {
                    // Cancel stores an empty password, so the loop shows the dialog again.
                    xmlCtrl.SetLoginPassword("");
                    xmlCtrl.SaveXMLDoc();
                }
                entryForm.Dispose();
            }

            // ログイン認証
            if (xmlCtrl.GetLoginProcessUse() == "ON")
            {
                LoginForm loginForm = new LoginForm(xmlCtrl.GetLoginID(), xmlCtrl.GetLoginPassword(), logCtrl, langFile, xmlCtrl);
                // Any result other than OK ends the program before the main window opens.
                if (loginForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            Application.Run(new MainDisplay(logCtrl, langFile, xmlCtrl));
        }
    }
}
