/*
 * Lets the user pick one network adapter from an array of NetworkInterfaceInfo records and reports
 * the choice through NicNo. The constructor replaces the designer captions with localized text
 * fetched from WordingCtrl by eWordID values. The Load handler fills the combo box with one entry
 * per array element and selects the stored index, pulled back to 0 when out of range. Each
 * selection change looks up the record, stores that record's own NicNo, and shows its MAC and IPv4
 * address in the two value labels. NetworkInterfaceInfo holds one adapter's name, number, MAC
 * bytes and addresses, read-only after construction.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace ZenviNia
{
    public partial class SelectNetworkCardForm : CmnForm
    {
        // ワーディング
        protected enum eWordID : int
        {
            /// <summary>
            /// Each value is an ID passed to WordingCtrl.GetSentence; Dummy is not read anywhere in
            /// this class.
            /// </summary>
            Dummy = 0,              // ダミー
            lblDevMacAddr = 130000124,//"MACアドレス",
            lblTitleSelectNIC = 170200004,// 外部ネットワークアダプタ選択
            msgToSelectNIC = 170200005,// "使用するネットワークアダプタを選択して下さい。"
            lblDevIPv4Address = 170200006,//"IPv4 アドレス"
            lblBtnOK = 7000001,//OKボタン
            LblStartDetectExposition = 170200200,// 次回から、選択された項目を記憶して動作します。
            //設定の変更を行う場合、メニュー「オプション」の
            //「ネットワーク設定」から設定を変更してください。
        }

        //----------------------
        // 変数定義
        //----------------------
        // ネットワークインターフェイス情報コレクション
        private NetworkInterfaceInfo[] m_pNetworkCardInfoCollection;

        // ログ管理クラス
        private LogCtrl m_logCtrl;

        // WordingCtrlクラス
        private WordingCtrl m_langFile;

        /// <summary>
        /// Before Load this is the starting combo position. After a selection it holds the chosen
        /// record's NicNo, which is what the caller reads once the dialog closes.
        /// </summary>
        public int NicNo
        {
            get { return m_nNicNo; }
            set { m_nNicNo = value; }
        }
        /// <summary>
        /// Initialized when the form object is created, so it takes Program.NicNo as it stands at
        /// construction, not when the dialog is shown.
        /// </summary>
        private int m_nNicNo = Program.NicNo;

        public SelectNetworkCardForm(NetworkInterfaceInfo[] NetworkCardInfoCollection, LogCtrl logCtrl, WordingCtrl langFile)
        {
            // Must run first, because the lines below overwrite captions on controls that
            // InitializeComponent creates.
            InitializeComponent();

            // The array is kept by reference and indexed by both Load and the selection handler;
            // Load reads its Length, so it must be set by then.
            m_pNetworkCardInfoCollection = NetworkCardInfoCollection;
            m_logCtrl = logCtrl;
            m_langFile = langFile;

            //======================
            // タイトル行の設定
            //======================
            this.Text = m_langFile.GetSentence((int)eWordID.lblTitleSelectNIC);
            this.btnOK.Text = m_langFile.GetSentence((int)eWordID.lblBtnOK);
            slblDescription.Text = m_langFile.GetSentence((int)eWordID.msgToSelectNIC);
            lblMacAddress.Text = m_langFile.GetSentence((int)eWordID.lblDevMacAddr);
            lblIPv4Address.Text = m_langFile.GetSentence((int)eWordID.lblDevIPv4Address);
            slblStartDetectExposition.Text = m_langFile.GetSentence((int)eWordID.LblStartDetectExposition);

            // Subscribed once per form instance, in the constructor rather than in Load.
            m_WatchTimer.Tick += new EventHandler(this.OnWatchTimerTick);
        }

        private void SelectNetworkCardForm_Load(object sender, EventArgs e)
        {
            // Enter now presses OK, whose designer DialogResult of OK closes the dialog.
            this.AcceptButton = this.btnOK;

            //==============================
            // ネットワークインターフェースの表示
            //==============================
            int nRetVal = m_pNetworkCardInfoCollection.Length;
            for (int i = 0; i < nRetVal; i++)
            {
                // The array index i goes in with the name, and the selection handler uses
                // GetInternalVal() as an array index, so the two must stay in step.
                cmbNic.Add(i, m_pNetworkCardInfoCollection[i].NicName);
            }
            // 以前のIPアドレスが取れなかった時と、以前選択したNetworkCardのIPアドレスが取れなかった時は0
            if (m_nNicNo < 0 || nRetVal <= m_nNicNo) m_nNicNo = 0;
            // Out-of-range values fall back to 0; e.g. with 3 adapters and a stored value of 5,
            // entry 0 is selected. Setting SelectedIndex raises SelectedIndexChanged, which fills
            // the MAC and IPv4 labels.
            this.cmbNic.SelectedIndex = m_nNicNo;		// ドロップダウンリストボックス内で選択された項目のインデックスを取得又は設定する
        }

        private void cmbNic_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes the array by the combo's internal value rather than SelectedIndex.
            NetworkInterfaceInfo NetworkCardInfo = m_pNetworkCardInfoCollection[this.cmbNic.GetInternalVal()];
            // The record's NicNo may differ from its array position; that number, not the combo
            // index, becomes the dialog's result.
            m_nNicNo = NetworkCardInfo.NicNo;
            // With "-" as separator, bytes {0x00, 0x1A, 0x2B} render as "00-1A-2B".
            lblSelectedNicMacAddress.Text = MacToString(NetworkCardInfo.MacAddr, "-");
            lblSelectedNicIPv4Address.Text = IpToString(NetworkCardInfo.IPv4Address);
        }

        /// <summary>
        /// Null input or all-zero bytes give an empty string. Otherwise each byte becomes two
        /// uppercase hex digits, joined by strSeparator, or run together when the separator is null
        /// or empty. Any exception is logged and whatever text was built so far is returned.
        /// </summary>
        private String MacToString(byte[] macArry, String strSeparator)
        {
            if (macArry == null)
            {
                return string.Empty;
            }

            StringBuilder strBuilder = new StringBuilder();

            try
            {
                // バイト配列の長さを取得
                int iLen = macArry.Length;

                // Mac物理アドレスで取得された値の合計が0であれば値なしとする
                // (BlueToothのMacアドレスが取得出来ない対応）
                int iAdd = 0;
                for (int i = 0; i < iLen; i++)
                {
                    iAdd += macArry[i];
                }
                // Bytes are 0 to 255, so the sum is 0 only when every byte is 0 or the array is
                // empty; both cases return "".
                if (0 >= iAdd)
                {
                    return string.Empty;
                }

                // 先頭１バイト
                if (1 <= iLen)
                {
                    strBuilder.Append(String.Format("{0:X2}", macArry[0]));
                }
                // 先頭を除いた残りのバイト
                for (int i = 1; i < iLen; i++)
                {
                    if (String.IsNullOrEmpty(strSeparator))
                    {
                        strBuilder.Append(String.Format("{0:X2}", macArry[i]));
                    }
                    else
                    {
                        // The s format on a string inserts the separator unchanged.
                        strBuilder.Append(String.Format("{0:s}{1:X2}", strSeparator, macArry[i]));
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Logged at info level only; execution falls through to return the partial text.
                m_logCtrl.WriteLog(ex.ToString(), LogCtrl.LogLevel.info, "-", "-", "-");
            }
            catch (Exception ex)
            {
                m_logCtrl.WriteLog(ex.ToString(), LogCtrl.LogLevel.info, "-", "-", "-");
            }

            return strBuilder.ToString();
        }

        public string IpToString(int nIp)
        {
            String ret1;
            String ret2;
            String ret3;
            String ret4;
            String ret5;

            ret1 = (nIp & 0xff).ToString();
            ret2 = ((nIp & 0xff00) >> 8).ToString();
            ret3 = ((nIp & 0xff0000) >> 16).ToString();
            // 0xff000000 is a uint, so the mask is applied in long arithmetic. A negative nIp (top
            // byte 0x80 or above) still yields 128 to 255 here; top byte 0xC0 gives 192.
            ret4 = ((int)((nIp & 0xff000000) >> 24)).ToString();
            ret5 = ret1 + "." + ret2 + "." + ret3 + "." + ret4;

            return ret5;
        }
    }

    /// <summary>
    /// Members are set only by the constructors and exposed through getters only.
    /// </summary>
    public class NetworkInterfaceInfo
    {

        private String m_NicName;
        private byte[] m_pMacAddr;
        private int m_nNicNo;
        private int m_nIPv4Address;
        private int m_nSubnetMask;
        private int m_nGatewayAddr;
        private System.Net.IPAddress m_ipaIPv4Address;
        /// <summary>
        /// Adapter number carried with the record, separate from its position in the array the form
        /// receives.
        /// </summary>
        public int NicNo
        {
            get { return m_nNicNo; }
        }
        public String NicName
        {
            get { return m_NicName; }
        }
        public int IPv4Address
        {
            get { return m_nIPv4Address; }
        }

        public System.Net.IPAddress IPv4Address_IPA
        {
            get { return m_ipaIPv4Address; }
        }

        public int SubnetMask
        {
            get { return m_nSubnetMask; }
        }
        public int GatewayAddress
        {
            get { return m_nGatewayAddr; }
        }
        public byte[] MacAddr
        {
            get { return m_pMacAddr; }
        }

        public NetworkInterfaceInfo(int nicNo, String description,
                                                byte[] macAddress)
        {
            m_nNicNo = nicNo;
            m_NicName = description;
            m_pMacAddr = macAddress;
        }

        /// <summary>
        /// Stores the IPv4 address twice, as an int for IpToString and as an IPAddress; the caller
        /// keeps the two consistent.
        /// </summary>
        public NetworkInterfaceInfo(int nicNo, String description,
                                                byte[] macAddress, int ipV4Address, System.Net.IPAddress ipV4Address_IPAddress,
                                                int subnetMask, int gatewayAddress)
        {
            m_nNicNo = nicNo;
            m_NicName = description;
            m_pMacAddr = macAddress;
            m_nIPv4Address = ipV4Address;
            m_ipaIPv4Address = ipV4Address_IPAddress;
            m_nSubnetMask = subnetMask;
            m_nGatewayAddr = gatewayAddress;
        }
    }
}
