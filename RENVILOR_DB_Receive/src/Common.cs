/*
 * Defines API_RET, whose members take their values from MainWindow.eErrClasses, so each return
 * code shares its number with the matching error class.
 */
namespace RENVILOR_DB_Receive
{
    /// <summary>
    /// 共通定義
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// API戻り値（MainWindow.GetNetworkCardInfoの結果）
        /// </summary>
        public enum API_RET
        {
            API_RET_NORMAL = MainWindow.eErrClasses.OK,                 //正常
            API_RET_INFO_NOMATCH = MainWindow.eErrClasses.ErrNicNotFound, //ネットワークカードなし
        }
    }
}
